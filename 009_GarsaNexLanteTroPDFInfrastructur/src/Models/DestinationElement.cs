/*
 * Presents a model destination as editable properties: the page, the fit type and the coordinates
 * and zoom that go with it. Each getter reads from the wrapped IDestination and returns a default
 * when the element is not a destination. Each setter writes only when the value differs, the
 * element is a destination and DocumentFactory has a loaded document, and then raises change
 * notifications. The page is shown 1-based and stored 0-based. The Is*Selected and Is*Visible
 * flags, derived from FitType, decide which coordinate fields are shown.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using PropertyTools.DataAnnotations;
using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class DestinationElement : PDFElement
    {
        #region Attributes
        /// <summary>
        /// Null when the model element is not an IDestination, or when Create returned null because
        /// no document was loaded.
        /// </summary>
        protected IDestination bt;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new destination in the current document's model; with no document loaded,
        /// Create returns null and bt stays null.
        /// </summary>
        public DestinationElement()
            : base(DestinationElement.Create())
        {
            bt = ModelElement as IDestination;
        }

        public DestinationElement(IModelElement modelElement)
            : base(modelElement)
        {
            bt = modelElement as IDestination;
        }
        #endregion


        #region Properties
        [Category("")]
        [SortIndex(3)]
        [ReadOnly(true)]
        public int Page
        {
            get
            {
                // Stored pages are 0-based and shown 1-based: a stored 0 shows as 1. With no
                // destination, 1 is returned.
                int nPage = 1;
                if (bt != null)
                {
                    nPage = nPage + bt.GetPageNumber();
                }
                return nPage;
            }
            set
            {
                // Compares against the displayed 1-based value, so writing the current page does
                // nothing.
                if (Page != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        // Converts back to 0-based: entering 5 stores 4. No notification is raised
                        // if the write is skipped.
                        bt.SetPageNumber(value - 1);
                        this.RaisePropertyChanged(() => this.Page);
                    }
                }
            }
        }

        [Category("")]
        [ItemsSourceProperty("FitTypesList")]
        [SortIndex(2)]
        [ReadOnly(true)]
        public string FitType
        {
            get
            {

                // Empty when no destination is wrapped, which makes every Is*Selected flag false.
                string fitType = string.Empty;
                if (bt != null)
                {
                    fitType = bt.GetFitType();
                }
                return fitType;

            }
            set
            {
                if (FitType != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        // A new fit type changes which coordinate fields apply, so the dependent
                        // selection and visibility flags are notified together with FitType.
                        bt.SetFitType(value);
                        this.RaisePropertyChanged(() => this.FitType);
                        RaisePropertyChanged(() => this.IsFitHSelected);
                        RaisePropertyChanged(() => this.IsFitVSelected);
                        RaisePropertyChanged(() => this.IsFitRSelected);
                        RaisePropertyChanged(() => this.IsXYZSelected);
                        RaisePropertyChanged(() => this.IsTopVisible);
                        RaisePropertyChanged(() => this.IsLeftVisible);
                    }

                }

            }
        }

        [Category("")]
        [SortIndex(4)]
        [VisibleBy("IsLeftVisible")]
        [ReadOnly(true)]
        public int? Left
        {
            get
            {
                // Shows 0 when no destination is wrapped; otherwise the value comes straight from
                // GetLeft.
                int? left = 0;
                if (bt != null)
                {
                    left = bt.GetLeft();
                }
                return left;
            }
            set
            {
                // Nullable comparison: null and 0 count as different, so clearing a zero value
                // still writes.
                if (Left != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        // Like the other coordinate setters, this writes only when a destination
                        // is wrapped and a document is loaded.
                        bt.SetLeft(value);
                        this.RaisePropertyChanged(() => this.Left);
                    }

                }

            }
        }




        [Category("")]
        [SortIndex(6)]
        [VisibleBy("IsFitRSelected")]
        [ReadOnly(true)]
        public int? Right
        {
            get
            {
                int? right = 0;
                if (bt != null)
                {
                    right = bt.GetRight();
                }
                return right;
            }
            set
            {
                if (Right != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        bt.SetRight(value);
                        this.RaisePropertyChanged(() => this.Right);
                    }
                }
            }
        }

        [Category("")]
        [SortIndex(7)]
        [VisibleBy("IsFitRSelected")]
        [ReadOnly(true)]
        public int? Bottom
        {
            get
            {
                int? bottom = 0;
                if (bt != null)
                {
                    bottom = bt.GetBottom();
                }
                return bottom;
            }
            set
            {
                if (Bottom != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        bt.SetBottom(value);
                        this.RaisePropertyChanged(() => this.Bottom);
                    }
                }
            }
        }

        [Category("")]
        [SortIndex(5)]
        [VisibleBy("IsTopVisible")]
        [ReadOnly(true)]
        public int? Top
        {
            get
            {
                int? top = 0;
                if (bt != null)
                {
                    top = bt.GetTop();
                }
                return top;
            }
            set
            {
                if (Top != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        bt.SetTop(value);
                        this.RaisePropertyChanged(() => this.Top);
                    }
                }
            }
        }

        [Category("")]
        [SortIndex(8)]
        [VisibleBy("IsXYZSelected")]
        [ReadOnly(true)]
        public float? Zoom
        {
            get
            {
                // Zoom defaults to 0 when no destination is wrapped; it is shown only for XYZ.
                float? zoom = 0;
                if (bt != null)
                {
                    zoom = bt.GetZoom();
                }
                return zoom;
            }
            set
            {
                if (Zoom != value)
                {
                    if (bt != null && DocumentFactory.GetDocument() != null)
                    {
                        bt.SetZoom(value);
                        this.RaisePropertyChanged(() => this.Zoom);
                    }
                }
            }
        }
        [Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                // Builds a new list on each call with one name per member of Validation.FitType,
                // in enum order; it feeds the FitType choices.
                List<string> retVal = new List<string>();
                foreach (Enum item in Enum.GetValues(typeof(Validation.FitType)).Cast<Enum>())
                {
                    retVal.Add(item.ToString());
                }
                return retVal;
            }
        }
        [Browsable(false)]
        public bool IsTopVisible
        {
            get
            {
                // Top is shown for FitR, FitH, FitBH and XYZ; Left is shown for FitR, FitV, FitBV
                // and XYZ. Right and Bottom are shown only for FitR.
                return IsFitRSelected || IsFitHSelected || IsXYZSelected;
            }
        }
        [Browsable(false)]
        public bool IsLeftVisible
        {
            get
            {
                return IsFitRSelected || IsFitVSelected || IsXYZSelected;
            }
        }
        [Browsable(false)]
        public bool IsFitHSelected
        {
            get
            {
                // Exact, case-sensitive string comparisons of FitType against the FitTypes
                // constants.
                return FitType == FitTypes.FITH || FitType == FitTypes.FITBH;
            }
        }
        [Browsable(false)]
        public bool IsFitVSelected
        {
            get
            {
                return FitType == FitTypes.FITV || FitType == FitTypes.FITBV;
            }
        }
        [Browsable(false)]
        public bool IsFitRSelected
        {
            get
            {
                return FitType == FitTypes.FITR;
            }
        }
        [Browsable(false)]
        public bool IsXYZSelected
        {
            get
            {
                return FitType == FitTypes.XYZ;
            }
        }

        [Browsable(false)]
        public String ErrorMessage { get; private set; }
        #endregion

        /// <summary>
        /// Returns null when no document is loaded; otherwise it asks the current model to create a
        /// destination element, and the result is null if that element is not an IDestination.
        /// </summary>
        public static IDestination Create()
        {
            IDestination retVal = null;
            if (DocumentFactory.GetDocument() != null)
            {
                retVal = DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Destination, true) as IDestination;
            }
            return retVal;
        }
    }
}
