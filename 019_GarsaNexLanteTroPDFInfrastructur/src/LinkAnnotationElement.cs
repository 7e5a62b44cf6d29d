/*
 * Presents a PDF link annotation's target as property-grid fields and writes edits back to the
 * underlying model. TargetLink picks the active kind of target: URL, local destination, named
 * destination, named action or script. Flag properties derived from it and from the fit type drive
 * the VisibleBy attributes, so only the fields for that kind are shown. The four target-wrapper
 * getters rebuild a wrapper from the model's current target when its type matches and cache it in
 * a field; their setters record an undo change, call SetTarget on the model and raise
 * notifications. Fit, page, coordinate and zoom setters edit the cached destination wrapper and
 * reassign it through DestinationTarget inside an UndoBatch, while _IsCreate keeps the
 * constructor's initial TargetLink assignment out of the undo history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using MonitoredUndo;
using DataAnnotations = PropertyTools.DataAnnotations;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Validation;
using CyviDor;
using LanteTroModel = CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
   public class LinkAnnotationElement : AnnotationElement
    {
        /// <summary>
        /// Link-specific attributes of the wrapped annotation, obtained with an as-cast in the
        /// constructor. It stays null when the model element is not an IAnnotation; then most
        /// getters fall back to their defaults and every setter does nothing.
        /// </summary>
        private LanteTroModel.ILinkAnnotationExtendedAttributes _modelElement;
        /// <summary>
        /// Selected target kind, one of the Enums.Target_* strings. Unlike the other cached fields
        /// it is never refreshed from the model; only the TargetLink setter writes it.
        /// </summary>
        private string _targetLink;
        /// <summary>
        /// Last values read from the wrappers. NamedAction, FitTypes and Script return these caches
        /// when no wrapper is available. PageNo, Top, Left, Bottom, Right and Zoom instead
        /// overwrite theirs with 0 in that case.
        /// </summary>
        private string _namedAction;
        private string _fitType;
        /// <summary>
        /// True only while the constructor assigns TargetLink. Setters check it to skip undo
        /// recording, and TargetLink also skips ResetValues, so the initial state is not undoable.
        /// </summary>
        private Boolean _IsCreate;
        /// <summary>
        /// Cached target wrappers. Each getter replaces its field with a fresh wrapper whenever the
        /// model's current target has the matching type; otherwise it returns whatever was last
        /// stored, which can be null.
        /// </summary>
        private NamedActionElement _namedActionTarget;
        private ScriptElement _scriptTarget;
        private NamedDestinationElement _namedDestinationTarget;
        private DestinationElement _destinationTarget;
        private string _script;
        private int _pageNo;
        private int? _top;
        private int? _left;
        private int? _bottom;
        private int? _right;
        private float? _zoom;

        /// <summary>
        /// Derives TargetLink from the runtime type of the model's current target.
        /// INamedDestination is tested before IDestination, so a target matching both counts as a
        /// named destination. A target matching none of the four interfaces, null included, is
        /// taken as a plain URL. _IsCreate brackets the assignment so it runs through the normal
        /// setter without an undo entry. That setter still needs an open document, and it refuses a
        /// named destination when the document lists none, which leaves TargetLink unset.
        /// </summary>
        public LinkAnnotationElement(LanteTroModel.IModelElement modelElement, PDFElement parent)
            : base(modelElement, parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "LinkAnnotationElement", "Begin");
            if (modelElement is LanteTroModel.IAnnotation)
            {
                _IsCreate = true;
                _modelElement = ((LanteTroModel.IAnnotation)modelElement).GetExtendedAttributes() as LanteTroModel.ILinkAnnotationExtendedAttributes;
                if (_modelElement.GetTarget() is LanteTroModel.INamedDestination)
                    TargetLink = Enums.Target_NamedDestination;
                else if (_modelElement.GetTarget() is LanteTroModel.INamedAction)
                    TargetLink = Enums.Target_NamedAction;
                else if (_modelElement.GetTarget() is LanteTroModel.IDestination)
                    TargetLink = Enums.Target_LocalURL;
                else if (_modelElement.GetTarget() is LanteTroModel.IScript)
                    TargetLink = Enums.Target_Script;
                else
                    TargetLink = Enums.Target_URL;
                _IsCreate = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "LinkAnnotationElement", "Finish");
        }

        #region "NamedActionTarget"
        /// <summary>
        /// Hidden from the grid. The getter wraps the model's target in a new NamedActionElement
        /// each time that target is an INamedAction. The setter needs both a model element and an
        /// open document. It records undo with the old value read through the getter, then pushes
        /// the new wrapper's model element into the annotation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]

        public NamedActionElement NamedActionTarget
        {
            get
            {
                if (_modelElement != null)
                {
                    if (_modelElement.GetTarget() is LanteTroModel.INamedAction)
                        _namedActionTarget = new NamedActionElement(_modelElement.GetTarget() as LanteTroModel.IModelElement);
                }
                return _namedActionTarget;
            }
            set
            {
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    if (!_IsCreate)
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "NamedActionTarget", NamedActionTarget, value);
                    _namedActionTarget = value;
                    // Writes the wrapper's model element as the annotation's target; a null
                    // wrapper clears the target.
                    ValidateNamedAction(value);
                    RaisePropertyChanged(() => NamedActionTarget);
                }
            }
        }

        /// <summary>
        /// Sets the annotation's target to the wrapper's model element, or passes null when no
        /// wrapper is given. ValidateNamedAction, ValidateNamedDestination and ValidateDestination
        /// do the same for their wrapper types. Each runs after its setter has already updated the
        /// cached field.
        /// </summary>
        private void ValidateScript(ScriptElement value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateScript", "Begin");
            if (value != null)
                _modelElement.SetTarget(value.ModelElement);
            else
                _modelElement.SetTarget(value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateScript", "Finish");
        }

        /// <summary>
        /// Called only from the NamedActionTarget setter; stores the chosen action's model element,
        /// or null, as the annotation's target.
        /// </summary>
        private void ValidateNamedAction(NamedActionElement value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateNamedAction", "Begin");
            if (value != null)
                _modelElement.SetTarget(value.ModelElement);
            else
                _modelElement.SetTarget(value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateNamedAction", "Finish");
        }
        #endregion
        #region "Named destination"
        /// <summary>
        /// Shown only when a named destination is the chosen kind, with the document's named
        /// destinations as choices. The getter reuses the model target directly if it already is a
        /// NamedDestinationElement and wraps it otherwise. A target of any other type leaves the
        /// previously cached value in place.
        /// </summary>
        [DataAnnotations.VisibleBy("IsNamedDestinationSelected")]
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.ItemsSourceProperty("NamedDestinationList")]
        [DataAnnotations.SortIndex(2)]
        public NamedDestinationElement NamedDestinationTarget
        {
            get
            {
                if (_modelElement != null)
                {
                    if (_modelElement.GetTarget() is NamedDestinationElement)
                        _namedDestinationTarget = (_modelElement.GetTarget() as NamedDestinationElement);
                    else if (_modelElement.GetTarget() is LanteTroModel.INamedDestination)
                        _namedDestinationTarget = new NamedDestinationElement(_modelElement.GetTarget() as LanteTroModel.IModelElement);
                }
                return _namedDestinationTarget;
            }
            set
            {
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    if (!_IsCreate)
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "NamedDestinationTarget", NamedDestinationTarget, value);
                    _namedDestinationTarget = value;
                    ValidateNamedDestination(value);
                    // Choosing another named destination changes which fit mode and coordinates
                    // apply. So the read-only named-destination fields and their visibility flags
                    // are refreshed, together with the local-destination flags.
                    RaisePropertyChanged(() => FitTypesNamedDes);
                    RaisePropertyChanged(() => IsFitHNamedSelected);
                    RaisePropertyChanged(() => IsFitVNamedSelected);
                    RaisePropertyChanged(() => IsFitRNamedSelected);
                    RaisePropertyChanged(() => IsXYZNamedSelected);
                    RaisePropertyChanged(() => IsTopNamed);
                    RaisePropertyChanged(() => IsLeftNamed);
                    RaisePropertyChanged(() => IsFitHSelected);
                    RaisePropertyChanged(() => IsFitVSelected);
                    RaisePropertyChanged(() => IsFitRSelected);
                    RaisePropertyChanged(() => IsXYZSelected);
                    RaisePropertyChanged(() => IsTop);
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
        /// Called only from the NamedDestinationTarget setter; stores the destination's model
        /// element, or null, as the annotation's target.
        /// </summary>
        private void ValidateNamedDestination(NamedDestinationElement value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateNamedDestination", "Begin");
            if (value != null)
                _modelElement.SetTarget(value.ModelElement);
            else
                _modelElement.SetTarget(value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateNamedDestination", "Finish");
        }
        #endregion
        #region "Destination Target"
        /// <summary>
        /// Hidden wrapper for an explicit local destination. The getter excludes INamedDestination
        /// so a named destination target is not also exposed here. The fit, page, coordinate and
        /// zoom setters mutate this wrapper and then assign it back to this property. That
        /// assignment records their undo change and rewrites the model target.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DestinationElement DestinationTarget
        {
            get
            {
                if (_modelElement != null)
                {
                    if (_modelElement.GetTarget() is LanteTroModel.IDestination && !(_modelElement.GetTarget() is LanteTroModel.INamedDestination))
                        _destinationTarget = new DestinationElement(_modelElement.GetTarget() as LanteTroModel.IModelElement);
                }
                return _destinationTarget;
            }
            set
            {
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    // The old value passed for undo comes from the getter, which may rebuild a
                    // wrapper from the model, rather than from the cached field.
                    if (!_IsCreate)
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "DestinationTarget", DestinationTarget, value);
                    _destinationTarget = value;
                    ValidateDestination(value);
                    RaisePropertyChanged(() => DestinationTarget);
                }
            }
        }

        /// <summary>
        /// Called from the DestinationTarget setter, and therefore also by every edit-then-reassign
        /// setter; stores the destination's model element, or null, as the target.
        /// </summary>
        private void ValidateDestination(DestinationElement value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateDestination", "Begin");
            if (value != null)
                _modelElement.SetTarget(value.ModelElement);
            else
                _modelElement.SetTarget(value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ValidateDestination", "Finish");
        }
        #endregion
        #region "Target Link"

        /// <summary>
        /// Text form of the current target, shown only for the URL kind. The getter returns the
        /// target's ToString(), or an empty string when there is no model element or no target. The
        /// setter stores the string itself as the new target, replacing any previous target object.
        /// ResetValues uses this with an empty string.
        /// </summary>
        [DataAnnotations.VisibleBy("IsURLSelected")]
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.DisplayName("Link Target")]
        [DataAnnotations.HeaderPlacement(DataAnnotations.HeaderPlacement.Collapsed)]
        [DataAnnotations.Height(50)]
        [DataAnnotations.SortIndex(2)]
        public string Target
        {
            get
            {
                string linkTarget = string.Empty;
                if (_modelElement != null)
                    linkTarget = _modelElement.GetTarget() != null ? _modelElement.GetTarget().ToString() : string.Empty;
                return linkTarget;
            }
            set
            {
                // Compares against the getter's text. Assigning the same string, or an empty
                // string when no target exists, records nothing and raises nothing.
                if (this.Target != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            if (!_IsCreate)
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Target", this.Target, value);
                            _modelElement.SetTarget(value);
                            RaisePropertyChanged(() => Target);
                        }
                    }
                }
            }
        }
        #endregion
        #region "IsMap"

        /// <summary>
        /// Marked read-only for the grid, yet the setter writes through SetMap with undo. The
        /// comparison reads the model on each call, so a redundant assignment is ignored.
        /// </summary>
        [System.ComponentModel.Category("")]
        [System.ComponentModel.ReadOnly(true)]
        public bool IsMap
        {
            get
            {
                bool isMap = false;
                if (_modelElement != null)
                {
                    isMap = _modelElement.IsMap();
                }
                return isMap;
            }
            set
            {
                if (IsMap != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            if (!_IsCreate)
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "IsMap", IsMap, value);
                            _modelElement.SetMap(value);
                            RaisePropertyChanged(() => IsMap);
                        }
                    }
                }
            }
        }
        #endregion
        #region "TargetLinkList"
        /// <summary>
        /// Choices for TargetLink, built by Utilities from the Target enum. The TargetLink logic
        /// matches selections against the Enums.Target_* constants.
        /// </summary>
        [System.ComponentModel.Browsable(false)]

        public IList<string> TargetLinkList
        {
            get
            {
                return Utilities.GetEnumResourceList(typeof(Target));
            }
        }
        #endregion
        #region "TargetLink"
        /// <summary>
        /// Switching kind is the central flow of this class. It validates the choice, resets the
        /// old target, installs a default target of the new kind and refreshes every visibility
        /// flag. Nothing happens unless the value differs, a document is open and a model element
        /// exists.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.ItemsSourceProperty("TargetLinkList")]
        [System.ComponentModel.DisplayName("Target")]
        [DataAnnotations.SortIndex(1)]
        public string TargetLink
        {
            get { return _targetLink; }
            set
            {
                if (_targetLink != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // Choosing a named destination when the document lists none sets
                            // ErrorMessage and returns before anything changes. Raising TargetLink
                            // makes the bound selector read back the unchanged value.
                            if (value == Enums.Target_NamedDestination && (NamedDestinationList == null || (NamedDestinationList != null && NamedDestinationList.Count == 0)))
                            {
                                ErrorMessage = Messages.NoNamedDestination;
                                RaisePropertyChanged(() => ErrorMessage);
                                RaisePropertyChanged(() => TargetLink);
                                RaisePropertyChanged(() => TargetLink);
                                return;
                            }
                            // A single undo batch covers the reset, the kind change and the new
                            // default target, so one undo restores the previous kind together with
                            // its target.
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false))
                            {
                                // During construction nothing is reset, because the existing model
                                // target is the one being described. Otherwise ResetValues nulls
                                // every wrapper first, which is why the null checks below see null
                                // and create fresh defaults.
                                if (!_IsCreate)
                                {
                                    ResetValues();
                                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "TargetLink", TargetLink, value);
                                }
                                _targetLink = value;
                                // Kinds without a local destination clear the fit type. The
                                // FitTypes setter only acts while DestinationTarget still returns
                                // a wrapper.
                                if (value == Enums.Target_URL || _targetLink == Enums.Target_NamedAction || _targetLink == Enums.Target_NamedDestination || _targetLink == Enums.Target_Script)
                                    FitTypes = string.Empty;
                                // Example: switching to a local destination installs a new
                                // DestinationElement, then sets fit FIT and page 1. Each of those
                                // two setters edits the cached wrapper and reassigns it, all
                                // inside this batch.
                                if (value == Enums.Target_LocalURL && DestinationTarget == null)
                                {
                                    DestinationTarget = new DestinationElement();
                                    FitTypes = Validation.FitTypes.FIT;
                                    PageNo = 1;
                                }
                                else if (value == Enums.Target_NamedAction && NamedActionTarget == null)
                                {
                                    // A new named action starts at Enums.NamedAction_FirstPage. It
                                    // is written through the NamedAction setter so the updated
                                    // wrapper is pushed back to the model.
                                    NamedActionTarget = new NamedActionElement();
                                    this.NamedAction = Enums.NamedAction_FirstPage;
                                }
                                else if (value == Enums.Target_NamedDestination && NamedDestinationTarget == null)
                                {
                                    // The list was already checked above, so the first named
                                    // destination becomes the default target.
                                    if (NamedDestinationList != null && NamedDestinationList.Count > 0)
                                    {
                                        NamedDestinationTarget = NamedDestinationList.FirstOrDefault();
                                    }
                                }
                                else if (value == Enums.Target_Script && ScriptTarget == null)
                                {
                                    // ScriptType and Script have no setters and read through
                                    // ScriptTarget, so they are refreshed explicitly once the new
                                    // wrapper is installed.
                                    ScriptTarget = new ScriptElement();
                                    RaisePropertyChanged(() => ScriptType);
                                    RaisePropertyChanged(() => Script);
                                }
                                // Target and PageNo now read through the new target, and the
                                // Is*Selected flags feed VisibleBy. Raising them makes the grid
                                // re-evaluate which fields to show.
                                RaisePropertyChanged(() => Target);
                                RaisePropertyChanged(() => PageNo);
                                RaisePropertyChanged(() => IsURLSelected);
                                RaisePropertyChanged(() => IsNamedActionSelected);
                                RaisePropertyChanged(() => IsDestinationSelected);
                                RaisePropertyChanged(() => IsNamedDestinationSelected);
                                RaisePropertyChanged(() => IsScriptSelected);
                            }
                            // Raised after the batch is disposed, once all model changes are in
                            // place.
                            RaisePropertyChanged(() => TargetLink);
                        }
                    }
                }
            }
        }
        #endregion
        #region Script
        /// <summary>
        /// Read-only script type from the script wrapper; empty when there is no model element or
        /// no script target.
        /// </summary>
        [DataAnnotations.VisibleBy("IsScriptSelected")]
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("Type")]
        [DataAnnotations.SortIndex(2)]
        public string ScriptType
        {
            get
            {
                String type = String.Empty;
                if (_modelElement != null && ScriptTarget != null)
                {
                    type = ScriptTarget.ScriptType;
                }
                return type;
            }
        }

        /// <summary>
        /// Read-only script text. With no script wrapper it returns the last cached text rather
        /// than an empty string, and that cache starts as null.
        /// </summary>
        [DataAnnotations.VisibleBy("IsScriptSelected")]
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.DisplayName("Script")]
        [DataAnnotations.SortIndex(3)]
        [DataAnnotations.HeaderPlacement(DataAnnotations.HeaderPlacement.Collapsed)]
        [DataAnnotations.Height(50)]
        [System.ComponentModel.ReadOnly(true)]
        public string Script
        {
            get
            {
                if (_modelElement != null && ScriptTarget != null)
                {
                    _script = ScriptTarget.Script;
                }
                return _script;
            }
        }

        /// <summary>
        /// Hidden wrapper for a script target. It follows the same rebuild-on-read and
        /// undo-on-write pattern as the other target wrappers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ScriptElement ScriptTarget
        {
            get
            {
                if (_modelElement != null)
                {
                    if (_modelElement.GetTarget() is LanteTroModel.IScript)
                        _scriptTarget = new ScriptElement(_modelElement.GetTarget() as LanteTroModel.IModelElement);
                }
                return _scriptTarget;
            }
            set
            {
                if (_modelElement != null && DocumentFactory.GetDocument() != null)
                {
                    if (!_IsCreate)
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ScriptTarget", ScriptTarget, value);
                    _scriptTarget = value;
                    ValidateScript(value);
                    RaisePropertyChanged(() => ScriptTarget);
                }
            }
        }
        #endregion
        #region "NamedActionList"
        /// <summary>
        /// Choices for NamedAction, built by Utilities from the NamedAction enum.
        /// </summary>
        [System.ComponentModel.Browsable(false)]

        public IList<string> NamedActionList
        {
            get
            {
                return Utilities.GetEnumResourceList(typeof(NamedAction));
            }
        }
        #endregion
        #region "NamedAction"
        /// <summary>
        /// Action name of the named-action target, shown only for that kind. The getter copies the
        /// wrapper's value into the cache when a wrapper exists and otherwise returns the cache.
        /// </summary>
        [DataAnnotations.VisibleBy("IsNamedActionSelected")]
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.ItemsSourceProperty("NamedActionList")]
        [DataAnnotations.SortIndex(2)]
        public string NamedAction
        {
            get
            {
                if (_modelElement != null && NamedActionTarget != null)
                {
                    _namedAction = NamedActionTarget.NamedAction;
                }
                return _namedAction;
            }
            set
            {
                // The comparison uses the getter, which first refreshes the cached field from the
                // current action target.
                if (NamedAction != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null)
                        {
                            // The cache is set first. Inside one undo batch, the new name goes
                            // onto the wrapper the getter has just cached in _namedActionTarget.
                            // Reassigning that field through NamedActionTarget then records undo
                            // and rewrites the model target.
                            _namedAction = value;
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "TargetLink", false))
                            {
                                NamedActionTarget.NamedAction = value;
                                NamedActionTarget = _namedActionTarget;
                            }
                            RaisePropertyChanged(() => NamedAction);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Named destintion properties"
        /// <summary>
        /// A new list of the open document's named destinations on each read. It needs an open
        /// document; TargetLink checks for one before reading it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IList<NamedDestinationElement> NamedDestinationList
        {
            get
            {

                return DocumentFactory.GetDocument().NamedDestination.ToList();
            }
        }
        #endregion
        #region "FitTypesList"
        /// <summary>
        /// Names of the FitType enum values in declaration order, used as the choices for FitTypes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IList<string> FitTypesList
        {
            get
            {
                var lst = new List<string>();

                foreach (Enum val in Enum.GetValues(typeof(FitType)).Cast<Enum>())
                {
                    lst.Add(val.ToString());
                }
                return lst;
            }
        }
        #endregion
        #region "FitTypes"

        /// <summary>
        /// Fit mode of the local destination, shown only for that kind. Through the flag properties
        /// it decides which of Top, Left, Bottom, Right and Zoom are visible.
        /// </summary>
        [DataAnnotations.VisibleBy("IsDestinationSelected")]
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.ItemsSourceProperty("FitTypesList")]
        [DataAnnotations.SortIndex(2)]
        public string FitTypes
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _fitType = DestinationTarget.FitType;
                }
                return _fitType;
            }
            set
            {
                // Compares against the cached field rather than the getter. The getter keeps that
                // cache current whenever a destination exists.
                if (_fitType != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // With no destination wrapper the value is dropped entirely, the cache
                        // included.
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "FitTypes", false))
                            {
                                _fitType = value;
                                DestinationTarget.FitType = value;
                                // Reassigning the wrapper the getter just cached records the undo
                                // change and rewrites the model target. The batch groups it with
                                // any other changes made inside.
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => FitTypes);
                            // A new fit mode changes which coordinate fields apply, so every
                            // visibility flag that depends on it is raised.
                            RaisePropertyChanged(() => IsFitHSelected);
                            RaisePropertyChanged(() => IsFitVSelected);
                            RaisePropertyChanged(() => IsFitRSelected);
                            RaisePropertyChanged(() => IsXYZSelected);
                            RaisePropertyChanged(() => IsTop);
                            RaisePropertyChanged(() => IsLeft);
                        }
                    }
                }
            }
        }
        #endregion
        #region "PageNo"

        /// <summary>
        /// Page of the local destination. It reads 0 whenever there is no model element or
        /// destination, and writes are ignored in that state.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.VisibleBy("IsDestinationSelected")]
        [DataAnnotations.SortIndex(3)]
        public int PageNo
        {

            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _pageNo = DestinationTarget.Page;
                }
                else
                    _pageNo = 0;
                return _pageNo;
            }

            set
            {
                if (_pageNo != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            // Uses the same edit-then-reassign pattern as FitTypes. The page goes
                            // onto the cached wrapper, and the reassignment turns it into one
                            // undoable model change.
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "PageNo", false))
                            {
                                _pageNo = value;
                                DestinationTarget.Page = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => PageNo);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Top"
        /// <summary>
        /// Top coordinate, made visible through IsTop for FITH, FITBH, FITR and XYZ. Null is stored
        /// as given, distinct from 0, but the getter reports 0 when no destination exists.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.DisplayName("Top")]
        [DataAnnotations.VisibleBy("IsTop")]
        [DataAnnotations.SortIndex(4)]
        public int? Top
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _top = DestinationTarget.Top;
                }
                else
                    _top = 0;
                return _top;
            }
            set
            {
                if (_top != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "Top", false))
                            {
                                _top = value;
                                DestinationTarget.Top = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => Top);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Left"
        /// <summary>
        /// Left coordinate, made visible through IsLeft for FITV, FITBV, FITR and XYZ. As with Top,
        /// a write is ignored when there is no destination wrapper.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.VisibleBy("IsLeft")]
        [System.ComponentModel.DisplayName("Left")]
        [DataAnnotations.SortIndex(4)]
        public int? Left
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _left = DestinationTarget.Left;
                }
                else
                    _left = 0;
                return _left;
            }
            set
            {
                if (_left != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "Left", false))
                            {
                                _left = value;
                                DestinationTarget.Left = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => Left);
                        }
                    }
                }
            }
        }
        #endregion "Left"
        #region "Bottom"
        /// <summary>
        /// Bottom coordinate, visible only for FITR. It follows the same cache, batch and reassign
        /// pattern as Top.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.VisibleBy("IsFitRSelected")]
        [System.ComponentModel.DisplayName("Bottom")]
        [DataAnnotations.SortIndex(6)]
        public int? Bottom
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _bottom = DestinationTarget.Bottom;
                }
                else
                    _bottom = 0;
                return _bottom;
            }
            set
            {
                if (_bottom != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "Bottom", false))
                            {
                                _bottom = value;
                                DestinationTarget.Bottom = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => Bottom);
                        }
                    }

                }
            }
        }
        #endregion
        #region "Right"
        /// <summary>
        /// Right coordinate, also visible only for FITR, and set through the same pattern.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [DataAnnotations.VisibleBy("IsFitRSelected")]
        [System.ComponentModel.DisplayName("Right")]
        [DataAnnotations.SortIndex(7)]
        public int? Right
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _right = DestinationTarget.Right;
                }
                else
                    _right = 0;
                return _right;
            }
            set
            {
                if (_right != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "Right", false))
                            {
                                _right = value;
                                DestinationTarget.Right = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => Right);
                        }
                    }
                }
            }
        }
        #endregion
        #region "Zoom"
        /// <summary>
        /// Zoom factor, visible only for XYZ. Null and 0 are passed to the wrapper as distinct
        /// values, but the getter reports 0 when no destination exists.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(false)]
        [DataAnnotations.VisibleBy("IsXYZSelected")]
        [DataAnnotations.SortIndex(8)]
        public float? Zoom
        {
            get
            {
                if (_modelElement != null && DestinationTarget != null)
                {
                    _zoom = DestinationTarget.Zoom;
                }
                else
                    _zoom = 0;
                return _zoom;
            }
            set
            {
                if (_zoom != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (_modelElement != null && DestinationTarget != null)
                        {
                            using (var logger = new UndoBatch(DocumentFactory.GetDocument(), "Zoom", false))
                            {
                                _zoom = value;
                                DestinationTarget.Zoom = value;
                                DestinationTarget = _destinationTarget;
                            }
                            RaisePropertyChanged(() => Zoom);
                        }
                    }
                }
            }
        }
        #endregion
        #region Flag Properties
        /// <summary>
        /// These flags have no storage and are recomputed on each read. Properties above name them
        /// in VisibleBy attributes; the first four compare TargetLink with the Enums.Target_*
        /// constants.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsURLSelected
        {
            get
            {
                return TargetLink == Enums.Target_URL;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsNamedActionSelected
        {
            get
            {
                return TargetLink == Enums.Target_NamedAction;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsDestinationSelected
        {
            get
            {
                return TargetLink == Enums.Target_LocalURL;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsNamedDestinationSelected
        {
            get
            {
                return TargetLink == Enums.Target_NamedDestination;
            }
        }
        /// <summary>
        /// True for FITH and FITBH, which feed IsTop but not IsLeft, so only Top is shown.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsFitHSelected
        {
            get
            {
                return FitTypes == Validation.FitTypes.FITH || FitTypes == Validation.FitTypes.FITBH;
            }
        }

        /// <summary>
        /// The *Named flags make the same tests on the named destination's fit type and control the
        /// read-only named-destination fields.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsFitHNamedSelected
        {
            get
            {
                return FitTypesNamedDes == Validation.FitTypes.FITH || FitTypesNamedDes == Validation.FitTypes.FITBH;
            }
        }

        /// <summary>
        /// True for FITV and FITBV, which feed IsLeft but not IsTop, so only Left is shown.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsFitVSelected
        {
            get
            {
                return FitTypes == Validation.FitTypes.FITV || FitTypes == Validation.FitTypes.FITBV;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsFitVNamedSelected
        {
            get
            {
                return FitTypesNamedDes == Validation.FitTypes.FITV || FitTypesNamedDes == Validation.FitTypes.FITBV;
            }
        }

        /// <summary>
        /// FITR is the only mode that shows Bottom and Right in addition to Top and Left.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsFitRSelected
        {
            get
            {
                return FitTypes == Validation.FitTypes.FITR;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsFitRNamedSelected
        {
            get
            {
                return FitTypesNamedDes == Validation.FitTypes.FITR;
            }
        }

        /// <summary>
        /// XYZ shows Top, Left and Zoom.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsXYZSelected
        {
            get
            {
                return FitTypes == Validation.FitTypes.XYZ;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsXYZNamedSelected
        {
            get
            {
                return FitTypesNamedDes == Validation.FitTypes.XYZ;
            }
        }

        /// <summary>
        /// Example: with FitTypes set to FITBH, IsFitHSelected is true, so Top is visible and Left
        /// is not. With FITR, both are visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsTop
        {
            get
            {
                return IsFitHSelected || IsFitRSelected || IsXYZSelected;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsTopNamed
        {
            get
            {
                return IsFitHNamedSelected || IsFitRNamedSelected || IsXYZNamedSelected;
            }
        }

        /// <summary>
        /// Left is visible for the vertical fits, FITR and XYZ; FITH and FITBH leave it hidden.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsLeft
        {
            get
            {
                return IsFitVSelected || IsFitRSelected || IsXYZSelected;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsLeftNamed
        {
            get
            {
                return IsFitVNamedSelected || IsFitRNamedSelected || IsXYZNamedSelected;
            }
        }

        /// <summary>
        /// True when TargetLink is the script kind; it gates ScriptType and Script.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsScriptSelected
        {
            get
            {
                return TargetLink == Enums.Target_Script;
            }
        }
        #endregion
        /// <summary>
        /// Clears every target field before TargetLink switches kind. It runs only from the
        /// TargetLink setter, inside its undo batch, and never during construction. The fit, page
        /// and coordinate setters run first because each acts only while DestinationTarget still
        /// yields a wrapper. Target then replaces the model target with an empty string. The four
        /// wrappers are set to null last, which also nulls their cached fields so TargetLink's
        /// checks create new defaults.
        /// </summary>
        private void ResetValues()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ResetValues", "Begin");
            FitTypes = string.Empty;
            PageNo = 0;
            Top = 0;
            Left = 0;
            Bottom = 0;
            Right = 0;
            Zoom = 0;
            Target = string.Empty;
            NamedActionTarget = null;
            NamedDestinationTarget = null;
            DestinationTarget = null;
            ScriptTarget = null;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LinkAnnotationElement", "ResetValues", "Finish");
        }

        #region Named destination
        /// <summary>
        /// Read-only fit mode of the chosen named destination, empty when none is chosen. Its value
        /// drives the *Named flags that decide which named-destination coordinates appear.
        /// </summary>
        [DataAnnotations.VisibleBy("IsNamedDestinationSelected")]
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("Fit types")]
        [DataAnnotations.SortIndex(3)]
        public string FitTypesNamedDes
        {
            get
            {
                string destType = string.Empty;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    destType = NamedDestinationTarget.FitType;
                }
                return destType;
            }
        }

        /// <summary>
        /// Read-only page of the named destination, 0 when none is chosen. These named-destination
        /// getters use locals rather than cached fields, so they never return a stale value.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [DataAnnotations.VisibleBy("IsNamedDestinationSelected")]
        [System.ComponentModel.DisplayName("Page no")]
        [DataAnnotations.SortIndex(4)]
        public int PageNoNamedDes
        {
            get
            {
                int Pgno = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    Pgno = NamedDestinationTarget.Page;
                }
                return Pgno;
            }
        }

        /// <summary>
        /// Read-only top coordinate. The default 0 applies only when no named destination is
        /// chosen; otherwise the wrapper's value is returned, even if null.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.DisplayName("Top")]
        [DataAnnotations.VisibleBy("IsTopNamed")]
        [DataAnnotations.SortIndex(5)]
        public int? TopNamedDes
        {
            get
            {
                int? top = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    top = NamedDestinationTarget.Top;
                }
                return top;
            }
        }

        /// <summary>
        /// Read-only left coordinate, shown for the vertical fits, FITR and XYZ through
        /// IsLeftNamed.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [DataAnnotations.VisibleBy("IsLeftNamed")]
        [System.ComponentModel.DisplayName("Left")]
        [DataAnnotations.SortIndex(6)]
        public int? LeftNamedDes
        {
            get
            {
                int? left = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    left = NamedDestinationTarget.Left;
                }
                return left;
            }
        }

        /// <summary>
        /// Read-only bottom coordinate, shown only when the named destination uses FITR.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [DataAnnotations.VisibleBy("IsFitRNamedSelected")]
        [System.ComponentModel.DisplayName("Bottom")]
        [DataAnnotations.SortIndex(7)]
        public int? BottomNamedDes
        {
            get
            {
                int? bottom = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    bottom = NamedDestinationTarget.Bottom;
                }
                return bottom;
            }
        }

        /// <summary>
        /// Read-only right coordinate, shown only when the named destination uses FITR.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [DataAnnotations.VisibleBy("IsFitRNamedSelected")]
        [System.ComponentModel.DisplayName("Right")]
        [DataAnnotations.SortIndex(8)]
        public int? RightNamedDes
        {
            get
            {
                int? right = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    right = NamedDestinationTarget.Right;
                }
                return right;
            }
        }

        /// <summary>
        /// Read-only zoom, shown only for XYZ; 0 when no named destination is chosen.
        /// </summary>
        [System.ComponentModel.Category("Target")]
        [System.ComponentModel.ReadOnly(true)]
        [DataAnnotations.VisibleBy("IsXYZNamedSelected")]
        [DataAnnotations.SortIndex(9)]
        [System.ComponentModel.DisplayName("Zoom")]
        public float? ZoomNamedDes
        {
            get
            {
                float? zoom = 0;
                if (_modelElement != null && NamedDestinationTarget != null)
                {
                    zoom = NamedDestinationTarget.Zoom;
                }
                return zoom;
            }
        }
        #endregion
    }
}
