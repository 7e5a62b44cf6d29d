/*
 * Builds the wizard step for link annotations: one LinkAnnotationProperties row per fix object GUI
 * element that has a default value, each paired with its own GuiParameter. The parameters are kept
 * in Values and mapped to their elements so that IsValid can go back to each element. Property
 * edits leave an undo batch open, and IsValid closes it, fills parameters that were never set from
 * the model's extended attributes, and hands the parameters to the fix element. Parameter changes
 * raise IsValid on the fix element, and error messages are logged as warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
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
    /// FixLinkAnnotation view model.
    /// </summary>
    internal class FixLinkAnnotationViewModel : FixedWizardViewModelBase
    {
        #region Fields

        /// <summary>
        /// Step number.
        /// </summary>
        private int _pageCounter;

        /// <summary>
        /// Fix Object GUI Elements.
        /// </summary>
        private List<FixObjectGUIElement> _fixObjectGuiElements;

        /// <summary>
        /// Parametres for GUI.
        /// </summary>
        private List<GuiParameter> Values;

        /// <summary>
        /// PDF Link Annotation Element
        /// </summary>
        private LinkAnnotationElement ViewModel;

        /// <summary>
        /// Link Annotation element of each GUI parameter.
        /// </summary>
        private Dictionary<GuiParameter, LinkAnnotationElement> _parameterElements = new Dictionary<GuiParameter, LinkAnnotationElement>();

        /// <summary>
        /// Fix Object
        /// </summary>
        private FixObjImpl _fixObject;

        /// <summary>
        /// Link Annotation element Gui
        /// </summary>
        private List<LinkAnnotationProperties> _SelectedItems;

        #endregion Fields

        #region Ctor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fixObject">FixObject instance</param>
        /// <param name="element">Fix element</param>
        public FixLinkAnnotationViewModel(IFixObject fixObject, FixElement element, int pageCounter)
            : base(element) {
            // The fields must be filled before CreateLinkAnootationGUI runs, because it reads
            // _fixObjectGuiElements and _fixObject.
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "FixLinkAnnotationViewModel", "Begin");
            Values = new List<GuiParameter>();
            _fixObjectGuiElements = fixObject.GetFixObjectGuiElements();
            // Direct cast: a fix object of another implementation throws InvalidCastException
            // here.
            _fixObject = (FixObjImpl)fixObject;
            _pageCounter = pageCounter;
            CreateLinkAnootationGUI();
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "FixLinkAnnotationViewModel", "Finish");
        }

        #endregion

        #region Properties
        /// <summary>
        /// Display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Worked example: with _pageCounter 3 this yields the localized Step text followed
                // by " 3".
                return SataLiteResources.UI.Step + " " + _pageCounter;
            }
        }

        /// <summary>
        /// Selected item's collection.
        /// </summary>
        public List<LinkAnnotationProperties> SelectedItems
        {
            get { return _SelectedItems; }
            set
            {
                // Reference comparison: assigning the same list again raises no notification, even
                // if its contents changed.
                if (_SelectedItems != value)
                {
                    _SelectedItems = value;
                    RaisePropertyChanged(() => SelectedItems);
                }
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Create Link Annotation Gui settings.
        /// </summary>
        public void CreateLinkAnootationGUI()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "CreateLinkAnootationGUI", "Begin");
            var existing = new List<LinkAnnotationProperties>();
            foreach (FixObjectGUIElement guiElement in _fixObjectGuiElements)
            {
                // Elements without a default value get no parameter and no row, so Values can be
                // empty and IsValid then returns false.
                if (guiElement.DefaultValue != null)
                {
                    var annotationElement = guiElement.DefaultValue as IAnnotation; LinkAnnotationElement element;
                        // Tagged content is wrapped in a structure view model and untagged content
                        // in an untagged view model; either way the element is taken from the
                        // wrapper.
                        if((annotationElement.GetObject()) is IStructureViewModel)
                        element = (annotationElement.GetObject() as IStructureViewModel).StructureElement as LinkAnnotationElement;
                    else
                        element = (annotationElement.GetObject() as IUntaggedViewModel).PDFElement as LinkAnnotationElement;
                    // URL targets are overwritten with the validation result's AdditionalInfo text
                    // before the row is built, so the grid opens with that value.
                    if(element.TargetLink == SataLiteResources.Enums.Target_URL)
                    {
                        element.Target = ((object)_fixObject.ValidationResu.AdditionalInfo).ToString();
                    }
                    var guiParameter = new GuiParameter(guiElement.Label);
                    // The unsubscribe followed by the subscribe keeps exactly one handler attached
                    // to each parameter.
                    guiParameter.PropertyChanged -= guiParameter_PropertyChanged;
                    guiParameter.PropertyChanged += guiParameter_PropertyChanged;
                    Values.Add(guiParameter);
                    // Only the last processed element is kept here; IsValid reads the fallback
                    // target from the element of each parameter.
                    ViewModel = element;
                    // Each parameter object is its own key, so parameters with the same label
                    // still map to separate elements.
                    _parameterElements[guiParameter] = element;
                    existing.Add(new LinkAnnotationProperties(element, guiParameter));
                }
            }
            SelectedItems = existing;
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "CreateLinkAnootationGUI", "Finish");
        }

        /// <summary>
        /// Listen for changes of a GUI parameters.
        /// </summary>
        private void guiParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "guiParameter_PropertyChanged", "Begin");
            // A Value change asks the fix element to re-raise IsValid so the wizard re-checks the
            // step; an ErrorMessage change is logged as a warning.
            if (e.PropertyName == "Value")
            {
                var param = sender as GuiParameter;
                var fixObjectGuiElement = _fixObjectGuiElements.FirstOrDefault(t => t.Label == param.Label);
                FixElement.FixedPropertyChanged("IsValid");
            }
            else if (e.PropertyName == "ErrorMessage")
            {
                LogManager.WriteMessage(((GuiParameter)sender).ErrorMessage, System.Diagnostics.EventLogEntryType.Warning, true, false);
            }
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "guiParameter_PropertyChanged", "Finish");
        }


        /// <summary>
        /// Apply changes.
        /// </summary>
        /// <returns>True if the changes are applied.</returns>
        internal override bool IsValid()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "IsValid", "Begin");
            // Closes the batch left open by the property setters, so all edits in this step undo
            // as one change set before the parameters are handed over.
            if (UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
            {
                UndoService.Current[DocumentFactory.GetDocument()].EndChangeSetBatch();
            }
            if (Values.Count > 0)
            {
                foreach (GuiParameter value in Values)
                {
                    // Every entry in Values was added to _parameterElements in
                    // CreateLinkAnootationGUI, so this lookup finds a key.
                    LinkAnnotationElement linkElement = _parameterElements[value];
                    object attr = (((ILinkAnnotationExtendedAttributes)((IExtensibleModelElement)(IAnnotation)((PDFElement)linkElement).ModelElement).GetExtendedAttributes()).GetTarget());
                    // Only parameters that were never set are filled. Worked case: if the user
                    // left Target untouched, Value is null and takes the target from the extended
                    // attributes; if that target is null too, the null-to-null comparison fails
                    // and nothing is assigned.
                    if (linkElement != null && value.Value == null && value.Value != attr)
                    {
                        value.Value = attr;
                    }
                }
                // Hands over the same list instance, so later changes to its parameters are
                // visible to the fix element; the step is valid only when at least one parameter
                // exists.
                FixElement.GuiParameters = Values;
                ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "IsValid", "Finish");
                return true;
            }
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationViewModel", "IsValid", "Finish");
            return false;
        }

        #endregion Methods
    }
}
