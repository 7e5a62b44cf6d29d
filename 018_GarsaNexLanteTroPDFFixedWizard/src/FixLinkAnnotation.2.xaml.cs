/*
 * Exposes one link annotation as an editable set of properties for a PropertyTools property grid,
 * reading from and writing to the wrapped LinkAnnotationElement. The TargetLink string selects
 * which group of fields is visible through the Is…Selected flags, and FitTypes picks which
 * destination coordinates are visible through IsTop, IsLeft and the other fit flags. Each setter
 * opens an undo batch on the current document if none is open, writes the element and raises
 * change notifications for every value that depends on it. Only Target is also copied into the
 * GuiParameter, whose Value change the wizard view model listens to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using PropertyTools.DataAnnotations;
using Remediation;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using LoggerLibrary;
using Validation;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Link annotation properties.
    /// </summary>
    public class LinkAnnotationProperties : NotificationObject
    {
        #region Fields

        /// <summary>
        /// Extended attributes of the element's model, reached through the cast chain in the
        /// constructor; NamedDestinationTarget reads and writes only while this is non-null.
        /// </summary>
        private ILinkAnnotationExtendedAttributes _modelElement; //Extended attributes
        /// <summary>
        /// The element every property reads and writes; every property except
        /// NamedDestinationTarget reads it directly with no cache.
        /// </summary>
        private LinkAnnotationElement _element;  //Link Annotation element
        /// <summary>
        /// Shared with the wizard view model, which keys the element by this parameter; only the
        /// Target setter writes into it.
        /// </summary>
        private GuiParameter _GuiParameter;      //Guiparameter
        /// <summary>
        /// Last named destination read from or written to the element; it stays current only while
        /// _modelElement is non-null.
        /// </summary>
        private NamedDestinationElement _namedDestinationTarget; //Target
        #endregion Fields


        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element"> Link Annotation</param>
        public LinkAnnotationProperties(LinkAnnotationElement element, GuiParameter guiParameter)
        {
            _element = element;
            // Each step is a direct cast, so a model element that lacks any of these interfaces
            // throws InvalidCastException here; _modelElement ends up null only when
            // GetExtendedAttributes returns null.
            _modelElement = (((ILinkAnnotationExtendedAttributes)((IExtensibleModelElement)(IAnnotation)((PDFElement)element).ModelElement).GetExtendedAttributes()));
            _GuiParameter = guiParameter;
        }

        #endregion Ctor

        #region Properties

        [Browsable(false)]
        public IList<string> Types { get; set; }

        [Browsable(false)]
        public IList<string> TargetLinkList
        {
            get
            {
                // Localized names of the Target enum; TargetLink is compared against the
                // Enums.Target_* resource strings, so a selected entry that matches none of them
                // hides every target-specific group.
                return Utilities.GetEnumResourceList(typeof(Target));
            }
        }
        /// <summary>
        /// Type of Target to display
        /// </summary>
        [Category("Target")]
        [ItemsSourceProperty("TargetLinkList")]
        [DisplayName("Target")]
        [SortIndex(1)]
        public string TargetLink
        {
            get
            {
                return _element.TargetLink;
            }
            set
            {
                // Opens a batch named "TargetLink" only when none is running; the UndoBatch is not
                // disposed, so it stays open and later edits join it until the wizard's IsValid
                // ends it, making the whole step one undo unit.
                if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                {
                    new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                }
                // The element setter may change which target object is populated.
                _element.TargetLink = value;
                RaisePropertyChanged(() => TargetLink);
                // Changing the target type changes both which group is visible and what its fields
                // read, so every flag and every target-specific value is refreshed, not just
                // TargetLink.
                RaisePropertyChanged(() => IsURLSelected); RaisePropertyChanged(() => IsNamedActionSelected); RaisePropertyChanged(() => IsLocalURLSelected);
                RaisePropertyChanged(() => IsNamedDestinationSelected); RaisePropertyChanged(() => IsScriptSelected);
                RaisePropertyChanged(() => NamedAction); RaisePropertyChanged(() => FitTypes);
                RaisePropertyChanged(() => PageNo); RaisePropertyChanged(() => NamedDestinationTarget);
                RaisePropertyChanged(() => Script); RaisePropertyChanged(() => Type);
            }
        }

        /// <summary>
        /// NamedAction list
        /// </summary>
        [Browsable(false)]
        public IList<string> NamedActionList
        {
            get
            {
                return Utilities.GetEnumResourceList(typeof(NamedAction));
            }
        }

        [Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                // Builds a fresh list from the FitType enum member names on each read, ordered by
                // underlying value; FitTypes compares against the Validation.FitTypes constants,
                // so the names must match those constants for the fit flags to turn on.
                List<string> fitTypes = new List<string>();
                foreach (FitType f in Enum.GetValues(typeof(FitType)))
                {
                    fitTypes.Add(f.ToString());
                }
                return fitTypes;
            }
        }

        /// <summary>
        /// Zoom value of the child properties of destination target
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsXYZSelected")]
        [SortIndex(8)]
        public float? Zoom
        {
            get
            {
                // Reads 0 when the element has no destination target; with a target it returns
                // that target's Zoom, which may itself be null.
                float? zoom = 0;
                if (_element.DestinationTarget != null)
                {
                    zoom = _element.DestinationTarget.Zoom;
                }
                return zoom;
            }
            set
            {
                if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                {
                    new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                }
                // Unlike the other destination setters, this one writes into the existing
                // destination target without checking it for null first.
                _element.DestinationTarget.Zoom = value;
                // Changing a field on the nested object does not pass through the element's
                // DestinationTarget setter; assigning the same object back sends the change
                // through that setter.
                _element.DestinationTarget = _element.DestinationTarget;
                RaisePropertyChanged(() => Zoom);
            }
        }

        /// <summary>
        /// bool value to determine type of target
        /// </summary>
        [Browsable(false)]
        public bool IsURLSelected
        {
            get
            {
                // A plain string comparison against the localized resource text, so the flag is
                // true only when TargetLink holds exactly that text.
                return (TargetLink == Enums.Target_URL);
            }
        }

        /// <summary>
        /// bool value to determine type of target
        /// </summary>
        [Browsable(false)]
        public bool IsNamedActionSelected
        {
            get
            {
                return (TargetLink == Enums.Target_NamedAction);
            }
        }

        /// <summary>
        /// bool value to determine type of target
        /// </summary>
        [Browsable(false)]
        public bool IsLocalURLSelected
        {
            get
            {
                return (TargetLink == Enums.Target_LocalURL);
            }
        }

        /// <summary>
        /// bool value to determine type of target
        /// </summary>
        [Browsable(false)]
        public bool IsScriptSelected
        {
            get
            {
                return (TargetLink == Enums.Target_Script);
            }
        }

        /// <summary>
        /// bool value to determine type of target
        /// </summary>
        [Browsable(false)]
        public bool IsNamedDestinationSelected
        {
            get
            {
                return (TargetLink == Enums.Target_NamedDestination);
            }
        }

        /// <summary>
        /// To visible true if fit type H
        /// </summary>
        [Browsable(false)]
        public bool IsFitHSelected
        {
            get
            {
                // FITH and FITBH both require a top coordinate, so either one turns this flag on
                // and, through IsTop, shows the Top field.
                return ((FitTypes == Validation.FitTypes.FITH || FitTypes == Validation.FitTypes.FITBH));
            }
        }

        /// <summary>
        /// To visible true if fit type V
        /// </summary>
        [Browsable(false)]
        public bool IsFitVSelected
        {
            get
            {
                // FITV and FITBV both require a left coordinate, so either one shows the Left
                // field through IsLeft.
                return ((FitTypes == Validation.FitTypes.FITV || FitTypes == Validation.FitTypes.FITBV));
            }
        }

        /// <summary>
        /// To visible true if fit type R
        /// </summary>
        [Browsable(false)]
        public bool IsFitRSelected
        {
            get
            {
                // FITR describes a rectangle, so this flag shows Bottom and Right directly and Top
                // and Left through IsTop and IsLeft.
                return ((FitTypes == Validation.FitTypes.FITR));
            }
        }


        /// <summary>
        /// To visible true if fit type XYZ
        /// </summary>
        [Browsable(false)]
        public bool IsXYZSelected
        {
            get
            {
                // XYZ shows Top and Left through IsTop and IsLeft, and Zoom directly.
                return (FitTypes == Validation.FitTypes.XYZ);
            }
        }

        /// <summary>
        /// Target to display.
        /// </summary>
        [VisibleBy("IsURLSelected")]
        [Category("Target")]
        [DisplayName("Link Target")]
        [HeaderPlacement(PropertyTools.DataAnnotations.HeaderPlacement.Above), Height(50)]
        [SortIndex(2)]
        public string Target
        {
            get
            {
                return _element.Target;
            }
            set
            {
                if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                {
                    new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                }
                // The parameter is updated before the element; its "Value" change reaches the
                // wizard's handler, which asks the fix element to re-evaluate IsValid.
                _GuiParameter.Value = value;
                _element.Target = value;
                RaisePropertyChanged(() => Target);
            }
        }

        /// <summary>
        /// NamedAction of the document
        /// </summary>
        [VisibleBy("IsNamedActionSelected")]
        [Category("Target")]
        [ItemsSourceProperty("NamedActionList")]
        [SortIndex(2)]
        public string NamedAction
        {
            get
            {
                // Reads empty when the element has no named action target.
                string namedAction = string.Empty;
                if (_element.NamedActionTarget != null)
                {
                    namedAction = _element.NamedActionTarget.NamedAction;
                }
                return namedAction;
            }
            set
            {
                // Without an existing named action target the value is dropped silently: no undo
                // batch is opened and no notification is raised.
                if (_element.NamedActionTarget != null)
                {

                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.NamedActionTarget.NamedAction = value;
                    _element.NamedActionTarget = _element.NamedActionTarget;
                    RaisePropertyChanged(() => NamedAction);
                }
            }
        }

        /// <summary>
        /// Type of the script
        /// </summary>
        [VisibleBy("IsScriptSelected")]
        [Category("Target")]
        [SortIndex(2)]
        [ReadOnly(true)]
        [DisplayName("Type")]
        public string Type
        {
            get
            {
                // Read-only; the grid shows an empty string when the element has no script target.
                string script = string.Empty;
                if (_element.ScriptTarget != null)
                {
                    script = _element.ScriptTarget.ScriptType;
                }
                return script;
            }
        }

        /// <summary>
        /// JavaScript to activate
        /// </summary>
        [VisibleBy("IsScriptSelected")]
        [Category("Target")]
        [DisplayName("Script")]
        [HeaderPlacement(PropertyTools.DataAnnotations.HeaderPlacement.Above), Height(50)]
        [SortIndex(3)]
        [ReadOnly(true)]
        public string Script
        {
            get
            {
                string script = string.Empty;
                if (_element.ScriptTarget != null)
                {
                    script = _element.ScriptTarget.Script;
                }
                return script;
            }
        }

        /// <summary>
        /// Fit Types
        /// </summary>
        [VisibleBy("IsLocalURLSelected")]
        [Category("Target")]
        [ItemsSourceProperty("FitTypesList")]
        [SortIndex(2)]
        public string FitTypes
        {
            get
            {
                // Reads empty when the element has no destination target, so every fit flag below
                // reads false.
                string fit = string.Empty;
                if (_element.DestinationTarget != null)
                {
                    fit = _element.DestinationTarget.FitType;
                }
                return fit;
            }
            set
            {
                // Ignored, with no undo batch, when there is no destination target to hold the fit
                // type.
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.FitType = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => FitTypes);
                    // The fit flags and IsTop and IsLeft all derive from FitTypes, so the grid
                    // must be told to recompute which coordinate fields are visible.
                    RaisePropertyChanged(() => IsFitHSelected); RaisePropertyChanged(() => IsFitVSelected);
                    RaisePropertyChanged(() => IsFitRSelected); RaisePropertyChanged(() => IsXYZSelected);
                    RaisePropertyChanged(() => IsTop); RaisePropertyChanged(() => IsLeft);
                }
            }
        }

        /// <summary>
        /// Page no of the link
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsLocalURLSelected")]
        [SortIndex(3)]
        public int PageNo
        {
            get
            {
                // Reads 0 when the element has no destination target.
                int pageNo = 0;
                if (_element.DestinationTarget != null)
                {
                    pageNo = _element.DestinationTarget.Page;
                }
                return pageNo;
            }
            set
            {
                // Ignored, with no undo batch, when there is no destination target to hold the
                // page.
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Page = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => PageNo);
                }
            }
        }

        /// <summary>
        /// Top value of the Child Properties of Destination Target
        /// </summary>
        [Category("Target")]
        [DisplayName("Top")]
        [VisibleBy("IsTop")]
        [SortIndex(4)]
        public int? Top
        {
            get
            {
                // Reads 0 when there is no destination target; otherwise it returns the target's
                // Top, which may be null.
                int? top = 0;
                if (_element.DestinationTarget != null)
                {
                    top = _element.DestinationTarget.Top;
                }
                return top;
            }
            set
            {
                // Ignored when there is no destination target, so edits to this field are
                // discarded rather than creating a target.
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Top = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => Top);
                }
            }
        }

        /// <summary>
        /// Left value of the child Properties of Destination target
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsLeft")]
        [DisplayName("Left")]
        [SortIndex(4)]
        public int? Left
        {
            get
            {
                int? left = 0;
                if (_element.DestinationTarget != null)
                {
                    left = _element.DestinationTarget.Left;
                }
                return left;
            }
            set
            {
                // Ignored when there is no destination target; like Top, it writes into the
                // existing object and then reassigns it.
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Left = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => Left);
                }
            }
        }

        /// <summary>
        /// Bottom value of the Child properties of Destination target
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsFitRSelected")]
        [DisplayName("Bottom")]
        [SortIndex(6)]
        public int? Bottom
        {
            get
            {
                // Reads 0 when there is no destination target; this field is shown only for a FITR
                // destination.
                int? bottom = 0;
                if (_element.DestinationTarget != null)
                {
                    bottom = _element.DestinationTarget.Bottom;
                }
                return bottom;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Bottom = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => Bottom);
                }
            }
        }

        /// <summary>
        /// Right value of the Child Properties of Destination target
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsFitRSelected")]
        [DisplayName("Right")]
        [SortIndex(7)]
        public int? Right
        {
            get
            {
                // Reads 0 when there is no destination target; this field is shown only for a FITR
                // destination.
                int? right = 0;
                if (_element.DestinationTarget != null)
                {
                    right = _element.DestinationTarget.Right;
                }
                return right;
            }
            set
            {
                if (_element.DestinationTarget != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _element.DestinationTarget.Right = value;
                    _element.DestinationTarget = _element.DestinationTarget;
                    RaisePropertyChanged(() => Right);
                }
            }
        }

        /// <summary>
        /// To visible true if Fit type H or FitRSelected or XYZSelected
        /// </summary>
        [Browsable(false)]
        public bool IsTop
        {
            get
            {
                // Worked case: FITR shows Top, Left, Bottom and Right; FITH shows Top only; XYZ
                // shows Top, Left and Zoom.
                return ((IsFitHSelected || IsFitRSelected || IsXYZSelected));
            }
        }

        /// <summary>
        /// To visible true if Fit type V or FitRselected or XYZSelected
        /// </summary>
        [Browsable(false)]
        public bool IsLeft
        {
            get
            {
                // Worked case: FITV or FITBV shows Left alone; FITR and XYZ show Left together
                // with Top.
                return ((IsFitVSelected || IsFitRSelected || IsXYZSelected));
            }
        }

        /// <summary>
        /// List of Named Destination in the document.
        /// </summary>
        [Browsable(false)]
        public IList<NamedDestinationElement> NamedDestinationList
        {
            get
            {
                // A new list is built on each read, so the combo box sees the document's current
                // named destinations.
                return DocumentFactory.GetDocument().NamedDestination.ToList();
            }
        }

        /// <summary>
        /// Target as NamedDestination element
        /// </summary>
        [VisibleBy("IsNamedDestinationSelected")]
        [Category("Target")]
        [ItemsSourceProperty("NamedDestinationList")]
        [SortIndex(2)]
        public NamedDestinationElement NamedDestinationTarget
        {
            get
            {
                // The cached field is refreshed from the element on each read, so a value cleared
                // by an undo shows here. Without model attributes, the last cached value is returned.
                if (_modelElement != null)
                {
                    _namedDestinationTarget = _element.NamedDestinationTarget;
                }
                return _namedDestinationTarget;
            }
            set
            {
                // The comparison goes through the getter, which refreshes the cache from the
                // element first; nothing is written or raised when the value is unchanged, when
                // there is no current document or when the element has no extended attributes.
                if (NamedDestinationTarget != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    if (!MonitoredUndo.UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
                    {
                        new MonitoredUndo.UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false);
                    }
                    _namedDestinationTarget = value;
                    _element.NamedDestinationTarget = _namedDestinationTarget;
                    // The fit flags and IsTop and IsLeft are raised here as well as the selection
                    // itself, so the grid recomputes which coordinate fields are visible.
                    RaisePropertyChanged(() => IsFitHSelected); RaisePropertyChanged(() => IsFitVSelected);
                    RaisePropertyChanged(() => IsFitRSelected); RaisePropertyChanged(() => IsXYZSelected);
                    RaisePropertyChanged(() => IsTop); RaisePropertyChanged(() => IsLeft);
                    RaisePropertyChanged(() => NamedDestinationTarget);
                }

            }
        }
        #endregion Properties
    }
}
