/*
 * Presents one bookmark's destination as editable properties for a property grid, reading from and
 * writing to a BookMarkElement and its DestinationTarget. TargetLink picks the kind of
 * destination, and FitTypes picks how a local destination is fitted. The Is...Selected flags
 * derived from these two drive the VisibleBy attributes, so only the coordinate fields that suit
 * the chosen fit type are shown. A setter that writes opens an undo batch on the current document
 * when none is open and leaves it open, so later edits join that batch until the wizard step's
 * IsValid ends it. After writing, each setter raises PropertyChanged for itself and for the
 * properties whose value or visibility depends on it.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Validation;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    public class BookmarkDestinationProperties : NotificationObject
    {
        #region Local Fields

        /// <summary>
        /// The bookmark model of the element, or null when the element's model is not an IBookmark.
        /// NamedDestinationTarget reads from and writes to the element only while this is set.
        /// </summary>
        private IBookmark _modelElement;
        /// <summary>
        /// Holds every value these properties show. Apart from the named destination cache, nothing
        /// is stored in this class itself.
        /// </summary>
        BookMarkElement _element;
        GuiParameter _GuiParameter;

        /// <summary>
        /// The last named destination read from or written to the element. It is returned unchanged
        /// when there is no IBookmark model.
        /// </summary>
        NamedDestinationElement _namedDestinationTarget;
        #endregion

        #region Constructors

        /// <summary>
        /// element must not be null, because its ModelElement is read at once. A model that is not
        /// an IBookmark leaves _modelElement null instead of throwing.
        /// </summary>
        public BookmarkDestinationProperties(BookMarkElement element, GuiParameter guiParameter)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "BookmarkDestinationProperties", "BookmarkDestinationProperties", "Begin");
            _element = element;
            _modelElement = element.ModelElement as IBookmark;
            _GuiParameter = guiParameter;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "BookmarkDestinationProperties", "BookmarkDestinationProperties", "Finish");
        }
        #endregion

        #region TargetLink

        /// <summary>
        /// Get bookmark's target command which is implemented as Drop List
        /// </summary>
        [Browsable(false)]
        public IList<string> TargetLinkList => SataLiteResources.Utilities.GetEnumResourceList(typeof(GarsaNex.LanteTro.PDF.Infrastructure.Destination));

        /// <summary>
        /// Get/Set bookmark's target command which is implemented as Drop List
        /// </summary>
        [Category("Target")]
        [ItemsSourceProperty("TargetLinkList")]
        [DisplayName("Target")]
        [SortIndex(1)]
        public string TargetLink
        {
            // Reads straight from the element with no caching, so the grid always sees the
            // element's current value.
            get { return _element.TargetLink; }
            set
            {
                // A batch is opened only when none is open, so a run of edits across these
                // properties joins one batch. The batch is left open here and is ended by the
                // wizard step's IsValid.
                if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                {
                    // Every setter in this class passes the same "TargetLink" description, so all
                    // of these edits carry that one name.
                    new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                }
                // The value is stored as given. IsLocalURLSelected and IsNamedDestinationSelected
                // compare it with the Destination_LocalURL and Destination_NamedDestination
                // resource texts, so only an exact match turns those fields on.
                _element.TargetLink = value;
                // Announces the destination-kind flags that depend on TargetLink. It also
                // re-announces the page, fit type and named destination, so the grid re-reads them
                // after the kind changes.
                RaisePropertyChanged(() => this.TargetLink);
                RaisePropertyChanged(() => this.IsLocalURLSelected);
                RaisePropertyChanged(() => this.IsNamedDestinationSelected);
                RaisePropertyChanged(() => this.FitTypes);
                RaisePropertyChanged(() => this.PageNo);
                RaisePropertyChanged(() => this.NamedDestinationTarget);
            }
        }
        #endregion

        #region Target Details Properties

        /// <summary>
        /// Get Fit Type List.
        /// </summary>
        [Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                var ListtypeTitle = new List<string>();

                // Gives the FitType names in the order Enum.GetValues returns them, which is by
                // underlying value. The list is rebuilt on each read, so each caller gets a new
                // copy.
                foreach (var type in Enum.GetValues(typeof(FitType)).Cast<Enum>())
                    ListtypeTitle.Add(type.ToString());

                return ListtypeTitle;
            }
        }

        /// <summary>
        /// Get/Set Zoom Value
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsXYZSelected")]
        [SortIndex(8)]
        public float? Zoom
        {
            get
            {
                // With no DestinationTarget the zoom shows as 0. With one, the target's Zoom is
                // returned even when that value is null.
                var fit = new float?(0f);
                if (_element.DestinationTarget != null)
                {
                    fit = _element.DestinationTarget.Zoom;
                }
                return fit;
            }
            set
            {
                if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                {
                    new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                }
                _element.DestinationTarget.Zoom = value;
                // Assigning DestinationTarget its own object runs the element's setter after the
                // in-place change. Whatever that setter does on assignment therefore happens for
                // this edit too, and the other target setters repeat the same step.
                _element.DestinationTarget = _element.DestinationTarget;
                RaisePropertyChanged(() => this.Zoom);
            }
        }

        /// <summary>
        /// Returns boolean if LocalURL is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsLocalURLSelected => TargetLink == SataLiteResources.Enums.Destination_LocalURL;

        /// <summary>
        /// Returns boolean if Named Destination is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsNamedDestinationSelected => TargetLink == SataLiteResources.Enums.Destination_NamedDestination;


        /// <summary>
        /// Returns boolean if FitH is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsFitHSelected => FitTypes == Validation.FitTypes.FITH || FitTypes == Validation.FitTypes.FITBH;


        /// <summary>
        /// Returns boolean if FitV is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsFitVSelected => FitTypes == Validation.FitTypes.FITV || FitTypes == Validation.FitTypes.FITBV;


        /// <summary>
        /// Returns boolean if FitR is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsFitRSelected => FitTypes == Validation.FitTypes.FITR;


        /// <summary>
        /// Returns boolean if XYZ is Selected.
        /// </summary>
        [Browsable(false)]
        public bool IsXYZSelected => FitTypes == Validation.FitTypes.XYZ;

        /// <summary>
        /// Get/Set Fit Type Property.
        /// </summary>
        [VisibleBy("IsLocalURLSelected")]
        [Category("Target")]
        [ItemsSourceProperty("FitTypesList")]
        [SortIndex(2)]
        public string FitTypes
        {
            get
            {
                // A missing DestinationTarget gives an empty string. That matches no fit type, so
                // every IsFit...Selected flag, IsTop and IsLeft are false and the coordinate
                // fields stay hidden.
                var fit = string.Empty;
                if (_element.DestinationTarget != null)
                {
                    fit = _element.DestinationTarget.FitType; ;
                }
                return fit;
            }
            set
            {
                // Without a DestinationTarget the new value is dropped and no undo batch is
                // opened. PageNo, Top, Left, Bottom and Right follow the same rule.
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.FitType = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    // The fit type decides which coordinates show. FITH or FITBH shows Top, FITV
                    // or FITBV shows Left, FITR shows Top, Left, Bottom and Right, and XYZ shows
                    // Top, Left and Zoom. Every flag behind those VisibleBy attributes is
                    // therefore re-announced.
                    RaisePropertyChanged(() => this.FitTypes);
                    RaisePropertyChanged(() => this.IsFitHSelected);
                    RaisePropertyChanged(() => this.IsFitVSelected);
                    RaisePropertyChanged(() => this.IsFitRSelected);
                    RaisePropertyChanged(() => this.IsXYZSelected);
                    // IsTop and IsLeft combine the fit flags. For example, switching from FITR to
                    // FITH keeps Top visible but hides Left, Bottom and Right.
                    RaisePropertyChanged(() => this.IsTop);
                    RaisePropertyChanged(() => this.IsLeft);
                }
            }
        }

        /// <summary>
        /// Get/Set Page No
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsLocalURLSelected")]
        [SortIndex(3)]
        public int PageNo
        {
            get
            {
                // A missing DestinationTarget shows page 0. A value that is set is stored as
                // given, with no range check here.
                var page = 0;
                if (_element.DestinationTarget != null)
                {
                    page = _element.DestinationTarget.Page;
                }
                return page;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    // Writes onto the shared target object. Setting 5 and then 2 puts both writes
                    // into the same open batch until IsValid ends it.
                    _element.DestinationTarget.Page = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => this.PageNo);
                }
            }
        }

        /// <summary>
        /// Get/Set Top Value
        /// </summary>
        [Category("Target")]
        [DisplayName("Top")]
        [VisibleBy("IsTop")]
        [SortIndex(4)]
        public int? Top
        {
            get
            {
                // Top, Left, Bottom and Right each read 0 when there is no DestinationTarget.
                // Otherwise they pass on the target's value, null included.
                var top = new int?(0);
                if (_element.DestinationTarget != null)
                {
                    top = _element.DestinationTarget.Top;
                }
                return top;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Top = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => this.Top);
                }
            }
        }

        /// <summary>
        /// Get/Set Left Value
        /// </summary>
        [Category("Target")]
        [DisplayName("Left")]
        [VisibleBy("IsLeft")]
        [SortIndex(4)]
        public int? Left
        {
            get
            {
                var Left = new int?(0);
                if (_element.DestinationTarget != null)
                {
                    Left = _element.DestinationTarget.Left;
                }
                return Left;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Left = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => this.Left);
                }
            }
        }
        /// <summary>
        /// Get/Set Bottom Value
        /// </summary>
        [Category("Target")]
        [DisplayName("Bottom")]
        [VisibleBy("IsFitRSelected")]
        [SortIndex(6)]
        public int? Bottom
        {
            get
            {
                var top = new int?(0);
                if (_element.DestinationTarget != null)
                {
                    top = _element.DestinationTarget.Bottom;
                }
                return top;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Bottom = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => this.Bottom);
                }
            }
        }


        /// <summary>
        /// Get/Set Right Value
        /// </summary>
        [Category("Target")]
        [DisplayName("Right")]
        [VisibleBy("IsFitRSelected")]
        [SortIndex(7)]
        public int? Right
        {
            get
            {
                var Left = new int?(0);
                if (_element.DestinationTarget != null)
                {
                    Left = _element.DestinationTarget.Right;
                }
                return Left;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Right = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => this.Right);
                }
            }
        }

        /// <summary>
        /// Returns boolean if Top is visible.
        /// </summary>
        [Browsable(false)]
        public bool IsTop => IsFitHSelected || IsFitRSelected || IsXYZSelected;


        /// <summary>
        /// Returns boolean if Left is visible.
        /// </summary>
        [Browsable(false)]
        public bool IsLeft => IsFitVSelected || IsFitRSelected || IsXYZSelected;

        #endregion

        #region Named Destination Properties

        /// <summary>
        /// Get Named Destination List
        /// </summary>
        [Browsable(false)]
        public IList<NamedDestinationElement> NamedDestinationList => DocumentFactory.GetDocument().NamedDestination.ToList();

        /// <summary>
        /// Get/Set Named Destination Property.
        /// </summary>
        [VisibleBy("IsNamedDestinationSelected")]
        [Category("Target")]
        [ItemsSourceProperty("NamedDestinationList")]
        [SortIndex(2)]
        public NamedDestinationElement NamedDestinationTarget
        {
            get
            {
                // The cached field is refreshed from the element on each read, so values restored
                // by an undo show here. Without an IBookmark model, the last cached value is
                // returned.
                if (_modelElement != null)
                {
                    _namedDestinationTarget = _element.NamedDestinationTarget;
                }
                return _namedDestinationTarget;
            }
            set
            {
                // Compares with the getter, which first refreshes the cache from the element.
                // Choosing the current destination again therefore opens no batch and raises
                // nothing.
                if (NamedDestinationTarget != value)
                {
                    // With no current document or no IBookmark model, the choice is ignored and
                    // both the element and the cache stay unchanged.
                    if (DocumentFactory.GetDocument() != null && _modelElement != null)
                    {
                        if (!UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                        {
                            new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                        }
                        _namedDestinationTarget = value;
                        _element.NamedDestinationTarget = _namedDestinationTarget;
                        // The fit and coordinate visibility flags are re-announced so the grid
                        // re-reads them from the element after the named destination changes.
                        RaisePropertyChanged(() => this.IsFitHSelected);
                        RaisePropertyChanged(() => this.IsFitVSelected);
                        RaisePropertyChanged(() => this.IsFitRSelected);
                        RaisePropertyChanged(() => this.IsXYZSelected);
                        RaisePropertyChanged(() => this.IsTop);
                        RaisePropertyChanged(() => this.IsLeft);
                        RaisePropertyChanged(() => this.NamedDestinationTarget);
                    }
                }
            }
        }

    }
    #endregion

}
