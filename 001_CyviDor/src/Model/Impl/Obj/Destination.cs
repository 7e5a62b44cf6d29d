/*
 * Models a link destination in the document model: a target page number, a fit type string,
 * optional left, right, top and bottom coordinates, an optional zoom and a page type. Setters and
 * getters store and return these values unchanged, and each of them logs Begin and Finish through
 * the shared ActionLogger. ToString turns the stored values into PDF explicit-destination array
 * syntax, picking which fields to print from the fit type. The class derives from
 * EnumerableModelElement, and changing the ID also refreshes the structural child element
 * information.
 */
using System;
using System.Security;
using System.Globalization;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    internal class Destination : EnumerableModelElement, IDestination
    {
        /// <summary>
        /// Resolved once from the element-type enum and used as the element name by the
        /// single-argument constructor.
        /// </summary>
        public static readonly String ModelElementTypeName =
            ModelUtil.GetElementTypeName(ElementType.Destination);

        /// <summary>
        /// Stays null until SetFitType is called, and ToString returns an empty string for a null
        /// fit type.
        /// </summary>
        private String _fitType;
        /// <summary>
        /// Starts at -1 until SetPageNumber is called, and ToString prints it unchanged, so an
        /// unset page gives "[-1 /Fit]".
        /// </summary>
        private int _pageNo = -1;
        /// <summary>
        /// Null means the coordinate is absent; String.Format prints a null argument as empty text,
        /// so a missing value leaves only its separating spaces in the output.
        /// </summary>
        private int? _left = null;
        private int? _right = null;
        private int? _top = null;
        private int? _bottom = null;
        /// <summary>
        /// Nullable like the coordinates; in the XYZ form a null zoom becomes four spaces because
        /// of the width-4 alignment.
        /// </summary>
        private float? _zoom = null;
        /// <summary>
        /// Holds the PageType enum's default value until SetPageType assigns one.
        /// </summary>
        private PageType _pageType;

        /// <summary>
        /// Lets the caller pick the element's local name; the other constructor always uses
        /// ModelElementTypeName.
        /// </summary>
        public Destination(String localName, CyviDor.Model.Impl.Common.IInternalModel model)
            : base(localName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Destination", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Destination", "Finish");
        }

        public Destination(CyviDor.Model.Impl.Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Destination", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Destination", "Finish");
        }

        /// <summary>
        /// Adds only logging around the base initialisation and keeps no extra state of its own.
        /// </summary>
        protected override void Init(CyviDor.Model.Impl.Common.IInternalModel model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Init", "Begin");
            base.Init(model);
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "Init", "Finish");
        }

        /// <summary>
        /// The base ID change runs first and the structural child information is rebuilt after it,
        /// so this rebuild follows every new ID.
        /// </summary>
        public override void SetID(int newID)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetID", "Begin");
            base.SetID(newID);
            SetStructuralChildrenModelElementInfos();
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetID", "Finish");
        }

        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetElementType", "Finish");
            return ElementType.Destination;
        }

        public String GetFitType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetFitType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetFitType", "Finish");
            return _fitType;
        }

        public void SetFitType(String fitType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetFitType", "Begin");
            _fitType = fitType;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetFitType", "Finish");
        }

        public int GetPageNumber()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetPageNumber", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetPageNumber", "Finish");
            return _pageNo;
        }

        public void SetPageNumber(int pageNo)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetPageNumber", "Begin");
            _pageNo = pageNo;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetPageNumber", "Finish");
        }

        public int? GetLeft()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetLeft", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetLeft", "Finish");
            return _left;
        }

        public void SetLeft(int? left)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetLeft", "Begin");
            _left = left;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetLeft", "Finish");
        }

        public int? GetRight()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetRight", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetRight", "Finish");
            return _right;
        }

        public void SetRight(int? right)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetRight", "Begin");
            _right = right;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetRight", "Finish");
        }

        public void SetBottom(int? bottom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetBottom", "Begin");
            _bottom = bottom;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetBottom", "Finish");
        }

        public int? GetBottom()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetBottom", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetBottom", "Finish");
            return _bottom;
        }

        public void SetTop(int? top)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetTop", "Begin");
            _top = top;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetTop", "Finish");
        }

        public int? GetTop()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetTop", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetTop", "Finish");
            return _top;
        }

        public float? GetZoom()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetZoom", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetZoom", "Finish");
            return _zoom;
        }

        public void SetZoom(float? zoom)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetZoom", "Begin");
            _zoom = zoom;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetZoom", "Finish");
        }

        public void SetPageType(PageType pageType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetPageType", "Begin");
            _pageType = pageType;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "SetPageType", "Finish");
        }

        public PageType GetPageType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetPageType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "GetPageType", "Finish");
            return _pageType;
        }

        /// <summary>
        /// Matches the fit type with exact, case-sensitive string comparison, so a value like "fit"
        /// falls through to the empty-string result.
        /// </summary>
        public override String ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Begin");
            if (_fitType == "XYZ")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // Invariant culture keeps a dot as the decimal separator whatever the machine
                // culture; the F format gives two decimals, so page 0, left 72, top 720 and zoom
                // 1.5 give "[0 /XYZ 72 720 1.50]".
                return String.Format(CultureInfo.InvariantCulture, "[{0} /XYZ {1} {2} {3,4:F}]", _pageNo, _left, _top, _zoom);
            }
            else if (_fitType == "Fit")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // The Fit and FitB forms print only the page number, so any stored coordinates and
                // zoom are ignored.
                return String.Format("[{0} /Fit]", _pageNo);
            }
            else if (_fitType == "FitH")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // FitH and FitBH print only the top coordinate; a page of 4 with top 500 gives "[4
                // /FitH 500]".
                return String.Format("[{0} /FitH {1}]", _pageNo, _top);
            }
            else if (_fitType == "FitV")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // FitV and FitBV print only the left coordinate, leaving top, right, bottom and
                // zoom out.
                return String.Format("[{0} /FitV {1}]", _pageNo, _left);
            }
            else if (_fitType == "FitR")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // Prints the coordinates in the order left, bottom, right, top, so page 1 with
                // left 10, bottom 20, right 300 and top 400 gives "[1 /FitR 10 20 300 400]".
                return String.Format("[{0} /FitR {1} {2} {3} {4}]", _pageNo, _left, _bottom, _right, _top);
            }
            else if (_fitType == "FitB")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                return String.Format("[{0} /FitB]", _pageNo);
            }
            else if (_fitType == "FitBH")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                return String.Format("[{0} /FitBH {1}]", _pageNo, _top);
            }
            else if (_fitType == "FitBV")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                return String.Format("[{0} /FitBV {1}]", _pageNo, _left);
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "Destination", "ToString", "Finish");
                // Any fit type not matched above, or a null one, gives an empty string rather than
                // an array.
                return "";
            }
        }

    }
}
