/*
 * Presents a PDF link annotation's target as editable properties. It translates between the
 * model's single target object and separate fields for a URL, a named action, a local destination
 * and a named destination. The constructor sorts the loaded target into a TargetLink kind, and the
 * kind and fit-type flags derived from it choose which properties the VisibleBy attributes show.
 * Typed target getters rebuild a wrapper from the model when its target matches and otherwise
 * return a cached field. Setters write back through SetTarget or the wrapper, raise notifications
 * for dependent properties, and do nothing without an open document and loaded link attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Represents a Link Annotation
    /// </summary>
    public class LinkAnnotationElement : AnnotationElement
    {
        #region LinkAnnotation Private Variables
        /// <summary>
        /// Link-specific view of the annotation, assigned only in the constructor. While it is
        /// null, every getter returns its cached field or a default, and every setter leaves the
        /// state unchanged.
        /// </summary>
        private ILinkAnnotationExtendedAttributes _modelElement;
        private string _targetLink;
        private string _namedAction;
        private string _fitType;
        /// <summary>
        /// True only while the constructor assigns the initial TargetLink, so that first assignment
        /// skips ResetValues and leaves the loaded target and its coordinates intact.
        /// </summary>
        private Boolean _IsCreate;
        private NamedActionElement _namedActionTarget;
        private NamedDestinationElement _namedDestinationTarget;
        private DestinationElement _destinationTarget;
        /// <summary>
        /// Cached destination values. Getters refresh them from DestinationTarget when one exists
        /// and otherwise return whatever was last stored, which can be a value from an earlier
        /// target.
        /// </summary>
        private int _pageNo;
        private int? _top;
        private int? _left;
        private int? _bottom;
        private int? _right;
        private float? _zoom;

        #endregion LinkAnnotation Private Variables

        #region Constructor

        /// <summary>
        /// Only an IAnnotation model gets link attributes. Any other model leaves _modelElement
        /// null, and then TargetLink stays null because its setter needs a model element.
        /// TargetLink also stays null when no document is open at construction time.
        /// </summary>
        public LinkAnnotationElement(IModelElement modelElement, PDFElement parent) : base(modelElement, parent)
        {
            //Linkannotation modelElement extension is not working and it is taking as Typeof ModelElement so here i have implemented GetExtendedAttributes.
            if (modelElement is IAnnotation)
            {
                // Raised before TargetLink is assigned so its setter does not call ResetValues,
                // which would clear the very target being classified.
                _IsCreate = true;
                // The cast requires the annotation's extended attributes to implement
                // ILinkAnnotationExtendedAttributes.
                _modelElement = (ILinkAnnotationExtendedAttributes)((IAnnotation)modelElement).GetExtendedAttributes();

                // TargetLink
                if (_modelElement.GetTarget() is INamedDestination)
                {
                    // Named destinations are tested before IDestination, so a target that
                    // implements both is classed as a named destination. DestinationTarget's
                    // getter excludes the same case for the same reason.
                    TargetLink = SataLiteResources.Enums.Target_NamedDestination;
                }
                else if (_modelElement.GetTarget() is INamedAction)
                {
                    TargetLink = SataLiteResources.Enums.Target_NamedAction;
                }
                else if (_modelElement.GetTarget() is IDestination)
                {
                    TargetLink = SataLiteResources.Enums.Target_LocalURL;
                }
                else
                {
                    // Any other target, including a null one, is classed as a URL, and Target then
                    // shows its ToString text or an empty string.
                    TargetLink = SataLiteResources.Enums.Target_URL;
                }

                // Cleared once classification is done, so from here on every change of TargetLink
                // calls ResetValues first.
                _IsCreate = false;
            }
        }
        #endregion Constructor

        #region Properties

        #region Target Properties

        /// <summary>
        /// Gets or sets the target named action of type link annotation.
        /// </summary>
        [Browsable(false)]
        public NamedActionElement NamedActionTarget
        {
            // While the model target is a named action, each read builds a new NamedActionElement,
            // so two reads give distinct instances. For any other target, the field last set by
            // the setter or ResetValues is returned.
            get
            {
                if (_modelElement != null && _modelElement.GetTarget() is INamedAction)
                {
                    _namedActionTarget = new NamedActionElement(_modelElement.GetTarget() as IModelElement);
                }
                return _namedActionTarget;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_namedActionTarget != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // The change test compares with the cached field, which the getter may just
                    // have replaced with a fresh wrapper.
                    _namedActionTarget = value;

                    // The model receives the wrapped ModelElement rather than the wrapper itself.
                    // A null value clears the model target.
                    if (value != null)
                        _modelElement.SetTarget(value.ModelElement);
                    else
                        _modelElement.SetTarget(value);
                    RaisePropertyChanged(() => NamedActionTarget);
                }
            }
        }

        /// <summary>
        /// Gets or sets the target named destination of type link annotation.
        /// </summary>
        [Category("Target")]
        [SortIndex(2)]
        [VisibleBy("IsNamedDestinationSelected")]
        [ReadOnly(true)]
        public NamedDestinationElement NamedDestinationTarget
        {
            get
            {
                // An existing NamedDestinationElement target is reused as is, while a bare
                // INamedDestination is wrapped anew on each read. Any other target leaves the
                // cached field as it was.
                if (_modelElement != null)
                {
                    if (_modelElement.GetTarget() is NamedDestinationElement)
                    {
                        _namedDestinationTarget = _modelElement.GetTarget() as NamedDestinationElement;
                    }
                    else if (_modelElement.GetTarget() is INamedDestination)
                    {
                        _namedDestinationTarget = new NamedDestinationElement(_modelElement.GetTarget() as IModelElement);
                    }
                }
                return _namedDestinationTarget;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_namedDestinationTarget != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _namedDestinationTarget = value;

                    if (value != null)
                        _modelElement.SetTarget(value.ModelElement);
                    else
                        _modelElement.SetTarget(value);
                    // Every named-destination display value and flag depends on this target, so
                    // each is notified. The local-destination flags and IsTop and IsLeft are
                    // notified too, so the editor re-evaluates every coordinate row after the
                    // switch.
                    RaisePropertyChanged(() => FitTypesNamedDes);
                    RaisePropertyChanged(() => IsFitHNamedSelected);
                    RaisePropertyChanged(() => IsFitVNamedSelected);
                    RaisePropertyChanged(() => IsFitRNamedSelected);
                    RaisePropertyChanged(() => IsXYZNamedSelected);
                    RaisePropertyChanged(() => IsTopNamed);
                    RaisePropertyChanged(() => IsLeftNamed); RaisePropertyChanged(() => IsFitHSelected);
                    RaisePropertyChanged(() => IsFitVSelected);
                    RaisePropertyChanged(() => IsFitRSelected);
                    RaisePropertyChanged(() => IsXYZSelected); RaisePropertyChanged(() => IsTop);
                    RaisePropertyChanged(() => IsLeft);
                    RaisePropertyChanged(() => NamedDestinationTarget);
                    RaisePropertyChanged(() => PageNoNamedDes);
                    RaisePropertyChanged(() => LeftNamedDes);
                    RaisePropertyChanged(() => TopNamedDes);
                    RaisePropertyChanged(() => RightNamedDes);
                    RaisePropertyChanged(() => BottomNamedDes);
                    RaisePropertyChanged(() => ZoomNamedDes);
                }

            }
        }

        /// <summary>
        /// Gets or sets the target destination of type link annotation.
        /// </summary>
        [Browsable(false)]
        public DestinationElement DestinationTarget
        {
            get
            {
                // Only destinations that are not named destinations are wrapped, and each matching
                // read builds a new DestinationElement. Otherwise the cached field is returned,
                // which may be the element the setter stored.
                if (_modelElement != null && _modelElement.GetTarget() is IDestination && !(_modelElement.GetTarget() is INamedDestination))
                {
                    _destinationTarget = new DestinationElement(_modelElement.GetTarget() as IModelElement);
                }
                return _destinationTarget;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_destinationTarget != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _destinationTarget = value;

                    // As with the other typed targets, the model stores the element's
                    // ModelElement, and null clears the target.
                    if (value != null)
                        _modelElement.SetTarget(value.ModelElement);
                    else
                        _modelElement.SetTarget(value);
                    RaisePropertyChanged(() => DestinationTarget);
                }
            }
        }

        /// <summary>
        /// Gets or sets the link target of the link annotation.
        /// </summary>
        [Category("Target")]
        [DisplayName("Link Target")]
        [SortIndex(2)]
        [HeaderPlacement(HeaderPlacement.Above)]
        [Height(50)]
        [VisibleBy("IsURLSelected")]
        [ReadOnly(true)]
        public string Target
        {
            get
            {
                string _target = string.Empty;
                if (_modelElement != null)
                {
                    // Renders whatever the model holds through ToString. For a typed target this
                    // is that object's text, and with no target it is empty.
                    _target = _modelElement.GetTarget() != null ? _modelElement.GetTarget().ToString() : string.Empty;
                }
                return _target;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (Target != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // The change test compares with the rendered text, so assigning the same
                    // string is a no-op. The raw string then becomes the model target, replacing
                    // any typed target object.
                    _modelElement.SetTarget(value);
                    RaisePropertyChanged(() => Target);
                }
            }
        }

        /// <summary>
        /// Gets whether the link annotation is server-side image map
        /// </summary>
        [Category("")]
        public bool IsMap
        {
            get
            {
                bool isMap = false;
                if (_modelElement != null)
                {
                    // False whenever no link attributes were loaded.
                    isMap = _modelElement.IsMap();
                }
                return isMap;
            }
            // The empty setter means IsMap is only ever read from the model.
            set
            { }
        }

        [Browsable(false)]
        public IList<string> TargetLinkList
        {
            get
            {
                // Recomputed on every read by Utilities from the Target type.
                return Utilities.GetEnumResourceList(typeof(Target));
            }
        }

        /// <summary>
        /// Gets or sets the target type of the link annotation.
        /// </summary>
        [Category("Target")]
        [DisplayName("Target")]
        [SortIndex(1)]
        [ReadOnly(true)]
        public string TargetLink
        {
            get
            {
                return _targetLink;
            }
            set
            {
                // Outside the constructor, the old target is reset before the new kind is stored.
                // Switching kind therefore discards the previous target, its coordinates and any
                // URL text.
                if (_targetLink != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    if (!_IsCreate)
                    {
                        ResetValues();
                    }

                    _targetLink = value;

                    // Every kind except a local destination clears the fit type. The FitTypes
                    // setter ignores this when no DestinationTarget exists or the fit type is
                    // already empty.
                    if (value == SataLiteResources.Enums.Target_URL || _targetLink == SataLiteResources.Enums.Target_NamedAction || _targetLink == SataLiteResources.Enums.Target_NamedDestination)
                    {
                        FitTypes = string.Empty;
                    }
                    // A default target is created only when none exists for the chosen kind, so in
                    // the constructor a loaded target is kept. A new local destination gets fit
                    // type FIT and page 1. These are assigned after DestinationTarget because both
                    // setters need a destination to be present.
                    if (value == SataLiteResources.Enums.Target_LocalURL && DestinationTarget == null)
                    {
                        DestinationTarget = new DestinationElement();
                        FitTypes = Validation.FitTypes.FIT;
                        DestinationTarget.Page = 1;
                    }
                    else if (value == SataLiteResources.Enums.Target_NamedAction && NamedActionTarget == null)
                    {
                        // A new named action starts as NamedAction_FirstPage. It is assigned
                        // through NamedAction, which writes into the element just stored.
                        NamedActionTarget = new NamedActionElement();
                        NamedAction = SataLiteResources.Enums.NamedAction_FirstPage;
                    }
                    else if (value == SataLiteResources.Enums.Target_NamedDestination && NamedDestinationTarget == null)
                    {
                        // Prefers the first named destination of the open document. With none
                        // available, a blank NamedDestinationElement is stored instead.
                        if (NamedDestinationList != null && NamedDestinationList.Count > 0)
                            NamedDestinationTarget = NamedDestinationList.FirstOrDefault();
                        else
                            NamedDestinationTarget = new NamedDestinationElement();
                    }

                    // The kind flags are notified so the editor swaps which target rows are
                    // visible. PageNo is notified because the destination may have just been
                    // created or cleared.
                    RaisePropertyChanged(() => TargetLink);
                    RaisePropertyChanged(() => IsURLSelected);
                    RaisePropertyChanged(() => PageNo);
                    RaisePropertyChanged(() => IsNamedActionSelected);
                    RaisePropertyChanged(() => IsDestinationSelected);
                    RaisePropertyChanged(() => IsNamedDestinationSelected);
                }
            }
        }

        [Browsable(false)]
        public IList<string> NamedActionList
        {
            get
            {
                // Recomputed on every read by Utilities from the NamedAction type.
                return Utilities.GetEnumResourceList(typeof(NamedAction));
            }
        }

        /// <summary>
        /// Gets or sets the target named action of type link annotation.
        /// </summary>
        [Category("Target")]
        [SortIndex(2)]
        [VisibleBy("IsNamedActionSelected")]
        [ReadOnly(true)]
        public string NamedAction
        {
            get
            {
                // Reads through NamedActionTarget, which rebuilds from the model when the target
                // is a named action, and falls back to the last value stored.
                if (_modelElement != null && NamedActionTarget != null)
                {
                    _namedAction = NamedActionTarget.NamedAction;
                }
                return _namedAction;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (NamedAction != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _namedAction = value;
                    // Requires NamedActionTarget to exist. TargetLink creates one before it
                    // assigns the default action.
                    NamedActionTarget.NamedAction = value;
                    RaisePropertyChanged(() => NamedAction);
                }
            }
        }

        [Browsable(false)]
        public IList<NamedDestinationElement> NamedDestinationList 
        {
            get
            {
                // Each read copies the open document's named destinations into a new list, so a
                // document must be open.
                return DocumentFactory.GetDocument().NamedDestination.ToList();
            }
        }

        [Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                // Names of every FitType value, ordered by their underlying values as
                // Enum.GetValues returns them.
                var fitTypesList = new List<string>();
                foreach (FitType fitTypes in Enum.GetValues(typeof(FitType)))
                {
                    fitTypesList.Add(fitTypes.ToString());
                }
                return fitTypesList;
            }
        }

        /// <summary>
        /// Gets or sets the fit type of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [SortIndex(2)]
        [VisibleBy("IsDestinationSelected")]
        [ReadOnly(true)]
        public string FitTypes
        {
            get
            {
                // Reads the fit type from the current destination and reports an empty string when
                // no destination exists at all.
                if (_modelElement != null && DestinationTarget != null)
                {
                    _fitType = DestinationTarget.FitType;
                }
                else if (DestinationTarget == null)
                {
                    _fitType = string.Empty;
                }
                return _fitType;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_fitType != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    _fitType = value;
                    DestinationTarget.FitType = value;
                    // Every coordinate visibility flag depends on the fit type, so all of them are
                    // re-evaluated after a change.
                    RaisePropertyChanged(() => FitTypes);
                    RaisePropertyChanged(() => IsFitHSelected);
                    RaisePropertyChanged(() => IsFitVSelected);
                    RaisePropertyChanged(() => IsFitRSelected);
                    RaisePropertyChanged(() => IsXYZSelected); RaisePropertyChanged(() => IsTop);
                    RaisePropertyChanged(() => IsLeft);
                }
            }
        }

        #region Destiantion Properties

        /// <summary>
        /// Gets or sets the Page no of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [SortIndex(3)]
        [VisibleBy("IsDestinationSelected")]
        [ReadOnly(true)]
        public int PageNo
        {
            get
            {
                // PageNo, Top, Left, Bottom, Right and Zoom share one pattern. The getter copies
                // the value from DestinationTarget when one exists. The setter writes both the
                // cache and the destination, but only when the value differs and a destination, a
                // document and a model element all exist.
                if (_modelElement != null && DestinationTarget != null)
                {
                    _pageNo = DestinationTarget.Page;
                }
                return _pageNo;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_pageNo != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    _pageNo = value;
                    DestinationTarget.Page = value;
                    RaisePropertyChanged(() => PageNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Top of the destination type link annotation.
        /// </summary>        
        [Category("Target")]
        [DisplayName("Top")]
        [VisibleBy("IsTop")]
        [SortIndex(4)]
        [ReadOnly(true)]
        public int? Top
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _top = DestinationTarget.Top;
                }
                return _top;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_top != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    // With int?, null and 0 compare unequal, so clearing Top to null counts as a
                    // change and is written to the destination.
                    _top = value;
                    DestinationTarget.Top = value;
                    RaisePropertyChanged(() => Top);
                }
            }
        }

        /// <summary>
        /// Gets or sets the left of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsLeft")]
        [DisplayName("Left")]
        [SortIndex(4)]
        [ReadOnly(true)]
        public int? Left
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _left = DestinationTarget.Left;
                }
                return _left;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_left != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    _left = value;
                    DestinationTarget.Left = value;
                    RaisePropertyChanged(() => Left);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bottom of the Fit Types value selected as FItR of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsFitRSelected")]
        [DisplayName("Bottom")]
        [SortIndex(6)]
        [ReadOnly(true)]
        public int? Bottom
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    // Bottom, like Right, is only shown for FITR, the one fit type that uses all
                    // four edges.
                    _bottom = DestinationTarget.Bottom;
                }
                return _bottom;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_bottom != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    _bottom = value;
                    DestinationTarget.Bottom = value;
                    RaisePropertyChanged(() => Bottom);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Right of the Fit Types value selected as FItR of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [VisibleBy("IsFitRSelected")]
        [DisplayName("Right")]
        [SortIndex(7)]
        [ReadOnly(true)]
        public int? Right
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _right = DestinationTarget.Right;
                }
                return _right;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_right != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    _right = value;
                    DestinationTarget.Right = value;
                    RaisePropertyChanged(() => Right);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Zoom of the Fit Types value selected as XYZ of the destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsXYZSelected")]
        [SortIndex(8)]
        public float? Zoom
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _zoom = DestinationTarget.Zoom;
                }
                return _zoom;
            }
            set
            {
                // Logic: if the value is changed only, then set the value
                if (_zoom != value && DocumentFactory.GetDocument() != null && _modelElement != null && DestinationTarget != null)
                {
                    // float? comparison also treats null and 0 as different values, so ResetValues
                    // setting Zoom to 0 updates a null zoom.
                    _zoom = value;
                    DestinationTarget.Zoom = value;
                    RaisePropertyChanged(() => Zoom);
                }
            }
        }
        #endregion Destiantion Properties

        [Browsable(false)]
        public bool IsURLSelected
        {
            get
            {
                // Each kind flag is true when TargetLink equals its resource string, and the
                // VisibleBy attributes use these flags to show the matching target rows.
                return TargetLink == SataLiteResources.Enums.Target_URL;
            }
        }
        [Browsable(false)]
        public bool IsNamedActionSelected
        {
            get
            {
                return TargetLink == SataLiteResources.Enums.Target_NamedAction;
            }
        }

        [Browsable(false)]
        public bool IsDestinationSelected
        {
            get
            {
                return TargetLink == SataLiteResources.Enums.Target_LocalURL;
            }
        }

        [Browsable(false)]
        public bool IsNamedDestinationSelected
        {
            get
            {
                return TargetLink == SataLiteResources.Enums.Target_NamedDestination;
            }
        }

        [Browsable(false)]
        public bool IsFitHSelected
        {
            get
            {
                // FITH and FITBH are grouped here, so either one makes IsTop true.
                return (FitTypes == Validation.FitTypes.FITH || FitTypes == Validation.FitTypes.FITBH);
            }
        }
        [Browsable(false)]
        public bool IsFitHNamedSelected
        {
            get
            {
                // Same grouping as IsFitHSelected, applied to the named destination's fit type.
                return (FitTypesNamedDes == Validation.FitTypes.FITH || FitTypesNamedDes == Validation.FitTypes.FITBH);
            }
        }
        [Browsable(false)]
        public bool IsFitVSelected
        {
            get
            {
                // FITV and FITBV are grouped here, so either one makes IsLeft true.
                return (FitTypes == Validation.FitTypes.FITV || FitTypes == Validation.FitTypes.FITBV);
            }
        }
        [Browsable(false)]
        public bool IsFitVNamedSelected
        {
            get
            {
                return (FitTypesNamedDes == Validation.FitTypes.FITV || FitTypesNamedDes == Validation.FitTypes.FITBV);
            }
        }
        [Browsable(false)]
        public bool IsFitRSelected
        {
            get
            {
                // FITR shows all four edges: Top, Left, Bottom and Right.
                return (FitTypes == Validation.FitTypes.FITR);
            }
        }
        [Browsable(false)]
        public bool IsFitRNamedSelected
        {
            get
            {
                return (FitTypesNamedDes == Validation.FitTypes.FITR);
            }
        }
        [Browsable(false)]
        public bool IsXYZSelected
        {
            get
            {
                // XYZ shows Top, Left and Zoom, but not Bottom or Right.
                return (FitTypes == Validation.FitTypes.XYZ);
            }
        }
        [Browsable(false)]
        public bool IsXYZNamedSelected
        {
            get
            {
                return (FitTypesNamedDes == Validation.FitTypes.XYZ);
            }
        }

        [Browsable(false)]
        public bool IsTop
        {
            get
            {
                // Example: fit type FITBH makes IsFitHSelected true, so IsTop is true and IsLeft
                // stays false, and only the Top row appears. FITR makes both IsTop and IsLeft
                // true.
                return (IsFitHSelected || IsFitRSelected || IsXYZSelected);
            }
        }

        [Browsable(false)]
        public bool IsTopNamed
        {
            get
            {
                // Named-destination counterpart of IsTop, which drives the visibility of
                // TopNamedDes.
                return (IsFitHNamedSelected || IsFitRNamedSelected || IsXYZNamedSelected);
            }
        }

        [Browsable(false)]
        public bool IsLeft
        {
            get
            {
                // Example: FITV shows only Left, while FITR or XYZ show both Top and Left.
                return ((IsFitVSelected) || IsFitRSelected || IsXYZSelected);
            }
        }
        [Browsable(false)]
        public bool IsLeftNamed
        {
            get
            {
                // Named-destination counterpart of IsLeft, which drives the visibility of
                // LeftNamedDes.
                return ((IsFitVNamedSelected) || IsFitRNamedSelected || IsXYZNamedSelected);
            }
        }
        #endregion Target Properties
        #endregion Properties

        #region Private Method
        /// <summary>
        /// Used only when TargetLink changes after construction. The coordinate setters act only
        /// while a DestinationTarget exists, so they run first. Target then replaces the model
        /// target with an empty string. Finally the three typed targets are set to null, so their
        /// getters stop returning old cached wrappers for the new kind.
        /// </summary>
        private void ResetValues()
        {
            PageNo = 1;
            Top = 0;
            Left = 0;
            Bottom = 0;
            Right = 0;
            Zoom = 0;
            Target = string.Empty;
            NamedActionTarget = null;
            NamedDestinationTarget = null;
            DestinationTarget = null;
        }
        #endregion Private Method

        #region NamedDestination

        /// <summary>
        /// Gets the Fit Types  of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [DisplayName("Fit types")]
        [VisibleBy("IsNamedDestinationSelected")]
        [ReadOnly(true)]
        [SortIndex(3)]
        public string FitTypesNamedDes
        {
            get
            {
                // The named-destination values are read-only views of NamedDestinationTarget. With
                // no model element or no target, each returns an empty string or 0 and never a
                // cached value.
                string _fitTypesNamedDes = string.Empty;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _fitTypesNamedDes = NamedDestinationTarget.FitType;
                }
                return _fitTypesNamedDes;
            }
        }

        /// <summary>
        /// Gets the Pageno  of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsNamedDestinationSelected")]
        [DisplayName("Page no")]
        [SortIndex(4)]
        public int PageNoNamedDes
        {
            get
            {
                // 0 stands for no named destination target, since any real page read from the
                // target replaces it.
                int _pageNoNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _pageNoNamedDes = NamedDestinationTarget.Page;
                }
                return _pageNoNamedDes;
            }
        }

        /// <summary>
        /// Gets the Top  of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [DisplayName("Top")]
        [VisibleBy("IsTopNamed")]
        [SortIndex(5)]
        public int? TopNamedDes
        {
            get
            {
                // Defaults to 0 rather than null, yet it can still be null when the target's own
                // Top is null.
                int? _topNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _topNamedDes = NamedDestinationTarget.Top;
                }
                return _topNamedDes;
            }
        }

        /// <summary>
        /// Gets the Left  of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsLeftNamed")]
        [DisplayName("Left")]
        [SortIndex(6)]
        public int? LeftNamedDes
        {
            get
            {
                // Same default rule as TopNamedDes, shown only when IsLeftNamed is true.
                int? _leftNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _leftNamedDes = NamedDestinationTarget.Left;
                }
                return _leftNamedDes;
            }
        }

        /// <summary>
        /// Gets the Bottom  of the named destination type link annotation..
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsFitRNamedSelected")]
        [DisplayName("Bottom")]
        [SortIndex(7)]
        public int? BottomNamedDes
        {
            get
            {
                // Shown only for FITR, together with RightNamedDes.
                int? _bottomNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _bottomNamedDes = NamedDestinationTarget.Bottom;
                }
                return _bottomNamedDes;
            }
        }

        /// <summary>
        /// Gets the Right of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [VisibleBy("IsFitRNamedSelected")]
        [DisplayName("Right")]
        [SortIndex(8)]
        public int? RightNamedDes
        {
            get
            {
                int? _rightNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _rightNamedDes = NamedDestinationTarget.Right;
                }
                return _rightNamedDes;
            }
        }

        /// <summary>
        /// Gets the Zoom of the named destination type link annotation.
        /// </summary>
        [Category("Target")]
        [ReadOnly(true)]
        [DisplayName("Zoom")]
        [VisibleBy("IsXYZNamedSelected")]
        [SortIndex(9)]
        public float? ZoomNamedDes
        {
            get
            {
                // Defaults to 0 like the other named-destination values, and is shown only for the
                // XYZ fit type.
                float? _zoomNamedDes = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    _zoomNamedDes = NamedDestinationTarget.Zoom;
                }
                return _zoomNamedDes;
            }
        }

        #endregion NamedDestination
    }
}
