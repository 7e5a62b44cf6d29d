/*
 * Wraps a destination model element for a property editor: each property reads from and writes to
 * the wrapped element, turning its zero-based page number into a one-based page and missing
 * coordinates into 0. Setters write only while a document is open. Each one records the old and
 * new value with the undo change factory before changing the model, then raises change
 * notifications. The fit type decides which coordinate fields are shown, through the Is...Selected
 * and Is...Visible flags that the FitType setter refreshes.
 */
using CyviDor.Model;
using LoggerLibrary;
using MonitoredUndo;
using PropertyTools.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Validation;
using IDestination = CyviDor.Model.IDestination;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class DestinationElement : PDFElement
    {
        /// <summary>
        /// The wrapped element as IDestination; null when the model element is missing or of
        /// another type, and then getters return defaults and setters do nothing.
        /// </summary>
        protected IDestination co;

        /// <summary>
        /// Asks Create for a new element in the open document; with no document open the base gets
        /// null and co stays null.
        /// </summary>
        public DestinationElement() : base(DestinationElement.Create())
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "DestinationElement", "Begin");
            this.co = this.ModelElement as IDestination;
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "DestinationElement", "Finish");
        }

        /// <summary>
        /// Wraps an existing element; co is null if it does not implement IDestination.
        /// </summary>
        public DestinationElement(IModelElement modelElement) : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "DestinationElement", "Begin");
            this.co = modelElement as IDestination;
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "DestinationElement", "Finish");
        }

        #region Public Properties
        [SortIndex(3)]
        [Category("")]
        public int Page
        {
            get
            {
                // The model counts pages from zero, so a stored 0 reads as page 1; with no element
                // the page is also 1.
                var page = 1;

                if (this.co != null)
                {
                    page += this.co.GetPageNumber();
                }

                return page;
            }

            set
            {
                // Accepts only 1 to the page count; with 10 pages, 0 and 11 are ignored. With no
                // open document the page count is not read and the value is ignored.
                if (this.Page != value && value > 0 && DocumentFactory.GetDocument() != null && value < DocumentFactory.GetDocument().UntaggedRoot.Pages.Count + 1)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        // Passes the one-based old and new values, so the undo history holds the
                        // numbers the editor shows.
                        DefaultChangeFactory.Current.OnChanging(this, "Page", this.Page, value);
                        // Converts back to zero-based: page 3 is stored as 2.
                        this.co.SetPageNumber(value - 1);
                        // Raised only after the model changes, so listeners read the new page.
                        this.RaisePropertyChanged(() => this.Page);
                    }
                }
            }
        }

        [SortIndex(2)]
        [ItemsSourceProperty("FitTypesList")]
        [Category("")]
        public string FitType
        {
            get
            {
                string fitType = string.Empty;

                if (this.co != null)
                {
                    fitType = this.co.GetFitType();
                }

                return fitType;
            }

            set
            {
                // Any string is passed through to the model; it is not checked against
                // FitTypesList.
                if (this.FitType != value)
                {
                    // With no element or no open document the change is dropped, with no notice
                    // and no undo entry.
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "FitType", this.FitType, value);
                        this.co.SetFitType(value);
                        this.RaisePropertyChanged(() => this.FitType);
                        // The visibility flags below all derive from FitType, so they are raised
                        // here and the editor re-checks which coordinate fields to show.
                        this.RaisePropertyChanged(() => this.IsFitHSelected);
                        this.RaisePropertyChanged(() => this.IsFitVSelected);
                        this.RaisePropertyChanged(() => this.IsFitRSelected);
                        this.RaisePropertyChanged(() => this.IsXYZSelected);
                        this.RaisePropertyChanged(() => this.IsTopVisible);
                        this.RaisePropertyChanged(() => this.IsLeftVisible);
                    }
                }
            }
        }

        [SortIndex(4)]
        [VisibleByAttribute("IsLeftVisible")]
        [Category("")]
        public int? Left
        {
            get
            {
                int? left = 0;
                if (this.co != null)
                {
                    left = this.co.GetLeft();
                }
                // A coordinate the model holds as null reads as 0.
                return left ?? 0;
            }

            set
            {
                // A null value fails the >= 0 test, so a coordinate can't be cleared here. Setting
                // 0 on a null coordinate is also skipped, because the getter already reports 0.
                if (this.Left != value && value >= 0)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Left", this.Left, value);
                        this.co.SetLeft(value);
                        this.RaisePropertyChanged(() => this.Left);
                    }
                }
            }
        }

        [SortIndex(6)]
        [VisibleByAttribute("IsFitRSelected")]
        [Category("")]
        public int? Right
        {
            get
            {
                int? right = 0;
                if (this.co != null)
                {
                    right = this.co.GetRight();
                }
                return right ?? 0;
            }

            set
            {
                if (this.Right != value && value >= 0)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Right", this.Right, value);
                        this.co.SetRight(value);
                        this.RaisePropertyChanged(() => this.Right);
                    }
                }
            }
        }

        [SortIndex(7)]
        [VisibleByAttribute("IsFitRSelected")]
        [Category("")]
        public int? Bottom
        {
            get
            {
                int? bottom = 0;

                if (this.co != null)
                {
                    bottom = this.co.GetBottom();
                }
                return bottom ?? 0;
            }

            set
            {
                if (this.Bottom != value && value >= 0)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Bottom", this.Bottom, value);
                        this.co.SetBottom(value);
                        this.RaisePropertyChanged(() => this.Bottom);
                    }
                }
            }
        }

        [SortIndex(5)]
        [VisibleByAttribute("IsTopVisible")]
        [Category("")]
        public int? Top
        {
            get
            {
                int? top = 0;
                if (this.co != null)
                {
                    top = this.co.GetTop();
                }
                return top ?? 0;
            }

            set
            {
                if (this.Top != value && value >= 0)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Top", this.Top, value);
                        this.co.SetTop(value);
                        this.RaisePropertyChanged(() => this.Top);
                    }
                }
            }
        }

        [SortIndex(8)]
        [VisibleByAttribute("IsXYZSelected")]
        [Category("")]
        public float? Zoom
        {
            get
            {
                float? zoom = 0;
                if (this.co != null)
                {
                    zoom = this.co.GetZoom();
                }
                return zoom ?? 0;
            }

            set
            {
                // Zoom follows the same rules as the coordinates: negative or null values are
                // ignored, and a missing zoom reads as 0.
                if (this.Zoom != value && value >= 0)
                {
                    if (this.co != null && DocumentFactory.GetDocument() != null)
                    {
                        DefaultChangeFactory.Current.OnChanging(this, "Zoom", this.Zoom, value);
                        this.co.SetZoom(value);
                        this.RaisePropertyChanged(() => this.Zoom);
                    }
                }
            }
        }

        #endregion Public Properties

        #region Adorner Properties

        [Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                var fittypes = new List<string>();
                // Builds the choices from the names of the Validation.FitType values, in the
                // enum's declared order, as a new list on every read.
                var fitTypeArray = Enum.GetValues(typeof(Validation.FitType)).Cast<Enum>();
                foreach (var item in fitTypeArray)
                {
                    fittypes.Add(item.ToString());
                }
                return fittypes;
            }
        }

        [Browsable(false)]
        public bool IsTopVisible
        {
            get
            {
                // Top applies to FITR, to the horizontal fits FITH and FITBH, and to XYZ.
                return this.IsFitRSelected || this.IsFitHSelected || this.IsXYZSelected;
            }
        }

        [Browsable(false)]
        public bool IsLeftVisible
        {
            get
            {
                // Left applies to FITR, to the vertical fits FITV and FITBV, and to XYZ.
                return this.IsFitRSelected || this.IsFitVSelected || this.IsXYZSelected;
            }
        }

        [Browsable(false)]
        public bool IsFitHSelected
        {
            get
            {
                // Compares the stored fit type string with the FitTypes values by ordinary string
                // equality, so a value in different casing matches none of the flags.
                return this.FitType == FitTypes.FITH || this.FitType == FitTypes.FITBH;
            }
        }

        [Browsable(false)]
        public bool IsFitVSelected
        {
            get
            {
                return this.FitType == FitTypes.FITV || this.FitType == FitTypes.FITBV;
            }
        }

        [Browsable(false)]
        public bool IsFitRSelected
        {
            get
            {
                return this.FitType == FitTypes.FITR;
            }
        }

        [Browsable(false)]
        public bool IsXYZSelected
        {
            get
            {
                return this.FitType == FitTypes.XYZ;
            }
        }
        #endregion Adorner Properties

        public static IDestination Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "Create", "Begin");
            // With no open document there is no model to create in, so null is returned and the
            // wrapper reads defaults.
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "Create", "Finish");
                return null;
            }
            var modelDocument = (IModelElement)DocumentFactory.GetDocument().ModelDocument;
            // The as cast yields null if the created element is not an IDestination.
            var modelElement = modelDocument.GetModel().Create(ElementType.Destination, true) as IDestination;
            ActionLogger.GetInstance.Log("Infrastructure", "DestinationElement", "Create", "Finish");
            return modelElement;
        }
    }
}
