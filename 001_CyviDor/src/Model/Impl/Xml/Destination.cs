using System;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// The &lt;Dest&gt; document element.
    /// </summary>
    internal class Destination : EnumerableModelElement, IDestination
    {
        /// <summary>
        /// The element type String name of this ModelElement.
        /// </summary>
        public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Destination);

        /// <summary>
        /// The attribute name of the Fit Type attribute.
        /// </summary>
        public static readonly string FitTypeAttributeName = "FitType";

        /// <summary>
        /// The attribute name of the Page Type attribute.
        /// </summary>
        public static readonly string PageTypeAttributeName = "PageType";

        /// <summary>
        /// The attribute name of the Page No attribute.
        /// </summary>
        public static readonly string PageNoAttributeName = "PageNo";

        /// <summary>
        /// The attribute name of the Left attribute.
        /// </summary>
        public static readonly string LeftAttributeName = "Left";

        /// <summary>
        /// The attribute name of the Right attribute.
        /// </summary>
        public static readonly string RightAttributeName = "Right";

        /// <summary>
        /// The attribute name of the Top attribute.
        /// </summary>
        public static readonly string TopAttributeName = "Top";

        /// <summary>
        /// The attribute name of the Bottom attribute.
        /// </summary>
        public static readonly string BottomAttributeName = "Bottom";

        /// <summary>
        /// The attribute name of the Zoom attribute.
        /// </summary>
        public static readonly string ZoomAttributeName = "Zoom";

        /// <summary>
        /// Creates a new instance of the Destination class with the specified localized XML document element
        /// name, which is typically some form of <em>Destination</em>.
        /// </summary>
        /// <param name="localName">the localized XML document element name</param>
        /// <param name="model">the local Model</param>
        public Destination(String localName, IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Destination", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Destination", "Finish");
        }

        /// <summary>
        /// Creates a new instance of the Destination class with the default localized XML document element
        /// name.
        /// </summary>
        /// <param name="model">the local Model</param>
        public Destination(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Destination", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Destination", "Finish");
        }


        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Init", "Begin");
            base.Init(model);

            // Every attribute is created with an empty value, so the getters and setters below can
            // index Attributes without a missing-key check. Empty values parse as null or NONE in
            // the getters.
            SetAttribute(FitTypeAttributeName, string.Empty);
            SetAttribute(PageTypeAttributeName, string.Empty);
            SetAttribute(PageNoAttributeName, string.Empty);
            SetAttribute(LeftAttributeName, string.Empty);
            SetAttribute(RightAttributeName, string.Empty);
            SetAttribute(TopAttributeName, string.Empty);
            SetAttribute(BottomAttributeName, string.Empty);
            SetAttribute(ZoomAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "Init", "Finish");
        }


        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetID", "Begin");
            base.SetID(newID);
            // Runs after the base ID change so that the child element infos pick up the new ID.
            SetStructuralChildrenModelElementInfos();
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetID", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetElementType", "Finish");
            return ElementType.Destination;
        }

        /// <summary>
        /// Gets the fit type for this destination.
        /// </summary>
        /// <returns>a String value representing the fit type, "XYZ", "Fit", "FitH", "FitV", "FitR", "FitB", "FitBH" or "FitBV"</returns>
        public string GetFitType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetFitType", "Begin");
            string val = Attributes[FitTypeAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetFitType", "Finish");
            return val;
        }

        /// <summary>
        /// Sets the fit type for this destination.
        /// </summary>
        /// <param name="fitType">a String value representing the fit type, "XYZ", "Fit", "FitH", "FitV", "FitR", "FitB", "FitBH" or "FitBV"</param>
        public void SetFitType(string fitType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetFitType", "Begin");
            // Any string is stored as given; only the eight listed fit types produce output from
            // ToString.
            Attributes[FitTypeAttributeName].Value = fitType;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetFitType", "Finish");
        }

        /// <summary>
        /// Gets the destination page number
        /// </summary>
        /// <returns>the page number associated with this destination, or -1 if not set</returns>
        public int GetPageNumber()
        {
			ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetPageNumber", "Begin");
			// An empty or non-numeric value gives NONE (-1) instead of throwing.
			int pageNumber = int.TryParse(Attributes[PageNoAttributeName].Value, out int temp) ? temp : ModelUtil.NONE;
			ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetPageNumber", "Finish");
			return pageNumber;
		}

        public void SetPageNumber(int pageNo)
        {
			ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetPageNumber", "Begin");
			Attributes[PageNoAttributeName].Value = pageNo.ToString();
			ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetPageNumber", "Finish");
		}


        public int? GetLeft()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetLeft", "Begin");
            int val;

            // An empty string, the Init default, yields null, which SetLeft writes back as an
            // empty string, so null round-trips.
            int? t = int.TryParse(Attributes[LeftAttributeName].Value, out val) ? val : (int?)null;

            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetLeft", "Finish");
            return t;
        }

        public void SetLeft(int? left)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetLeft", "Begin");
            Attributes[LeftAttributeName].Value = left.HasValue ? left.ToString() : string.Empty;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetLeft", "Finish");
        }

        public int? GetRight()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetRight", "Begin");
            int val;

            int? t = int.TryParse(Attributes[RightAttributeName].Value, out val) ? val : (int?)null;

            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetRight", "Finish");
            return t;
        }


        public void SetRight(int? right)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetRight", "Begin");
            Attributes[RightAttributeName].Value = right.HasValue ? right.ToString() : string.Empty;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetRight", "Finish");
        }

        public void SetBottom(int? bottom)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetBottom", "Begin");
            Attributes[BottomAttributeName].Value = bottom.HasValue ? bottom.ToString() : string.Empty;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetBottom", "Finish");
        }

        public int? GetBottom()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetBottom", "Begin");
            int val;

            int? t = int.TryParse(Attributes[BottomAttributeName].Value, out val) ? val : (int?)null;

            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetBottom", "Finish");
            return t;
        }

        public void SetTop(int? top)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetTop", "Begin");
            Attributes[TopAttributeName].Value = top.HasValue ? top.ToString() : string.Empty;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetTop", "Finish");
        }

        public int? GetTop()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetTop", "Begin");
            int val;

            int? t = int.TryParse(Attributes[TopAttributeName].Value, out val) ? val : (int?)null;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetTop", "Finish");
            return t;
        }

        public float? GetZoom()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetZoom", "Begin");
            float val;

            // float.TryParse uses the current culture, while SetZoom writes with the current
            // culture too, so both sides must run under the same culture for values like 1.5.
            float? t = float.TryParse(Attributes[ZoomAttributeName].Value, out val) ? val : (float?)null;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetZoom", "Finish");
            return t;
        }

        public void SetZoom(float? zoom)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetZoom", "Begin");
            // G9 keeps enough digits for a float to round-trip, e.g. 0.1f is written as
            // "0.100000001".
            Attributes[ZoomAttributeName].Value = zoom.HasValue ? zoom.Value.ToString(ModelUtil.FLOAT_FORMAT_SPECIFIER) : string.Empty;
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetZoom", "Finish");
        }

        /// <summary>
        /// Sets the Page Type of this destination
        /// </summary>
        /// <param name="pageType">the page type</param>
        public void SetPageType(PageType pageType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetPageType", "Begin");
            Attributes[PageTypeAttributeName].Value = pageType.ToString();
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "SetPageType", "Finish");
        }

        /// <summary>
        /// Gets the Page Type of this destination
        /// </summary>
        /// <returns>the page type</returns>
        public PageType GetPageType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetPageType", "Begin");
            // The Init default is an empty string, so calling this before SetPageType throws
            // ArgumentException.
            PageType pageType = (PageType)System.Enum.Parse(typeof(PageType), Attributes[PageTypeAttributeName].Value);

            ActionLogger.GetInstance.Log("CyviDor", "Destination", "GetPageType", "Finish");
            return pageType;
        }

        /// <summary>
        /// Gets the destination as an explicit destination array string for its fit type
        /// </summary>
        /// <returns>the destination array string, or an empty String if the fit type is not recognized</returns>
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Begin");
            // Fit types are matched case-sensitively against the stored string.
            if (this.Attributes[FitTypeAttributeName].Value == "XYZ")
            {
                // The values are inserted as stored strings, so F has no effect on the zoom and an
                // unset zoom leaves a blank padded to width 4. For example page 3, left 72, top
                // 720, zoom "1" gives "[3 /XYZ 72 720    1]".
                string result = string.Format("[{0} /XYZ {1} {2} {3,4:F}]", Attributes[PageNoAttributeName].Value, Attributes[LeftAttributeName].Value, Attributes[TopAttributeName].Value, Attributes[ZoomAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (this.Attributes[FitTypeAttributeName].Value == "Fit")
            {
                string result = string.Format("[{0} /Fit]", Attributes[PageNoAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitH")
            {
                string result = string.Format("[{0} /FitH {1}]", Attributes[PageNoAttributeName].Value, Attributes[TopAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitV")
            {
                string result = string.Format("[{0} /FitV {1}]", Attributes[PageNoAttributeName].Value, Attributes[LeftAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitR")
            {
                // Operands follow the left, bottom, right, top order, as in the BBox index
                // constants.
                string result = string.Format("[{0} /FitR {1} {2} {3} {4}]", Attributes[PageNoAttributeName].Value, Attributes[LeftAttributeName].Value, Attributes[BottomAttributeName].Value, Attributes[RightAttributeName].Value, Attributes[TopAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitB")
            {
                string result = string.Format("[{0} /FitB]", Attributes[PageNoAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitBH")
            {
                string result = string.Format("[{0} /FitBH {1}]", Attributes[PageNoAttributeName].Value, Attributes[TopAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            else if (Attributes[FitTypeAttributeName].Value == "FitBV")
            {
                string result = string.Format("[{0} /FitBV {1}]", Attributes[PageNoAttributeName].Value, Attributes[LeftAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
                return result;
            }
            ActionLogger.GetInstance.Log("CyviDor", "Destination", "ToString", "Finish");
            // Any fit type not listed, including the empty Init default, gives an empty string
            // rather than an error.
            return string.Empty;
        }
    }
}
