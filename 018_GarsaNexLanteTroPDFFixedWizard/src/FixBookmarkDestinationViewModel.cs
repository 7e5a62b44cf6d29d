/*
 * Builds one wizard step that shows a BookmarkDestinationProperties row for each bookmark passed
 * in, and reports through IsValid whether the step may go on. The constructor builds the rows
 * once, giving each row its own GuiParameter in Values at the same index as its element in
 * _valueElements. A change to a parameter's Value raises an IsValid change on the FixElement.
 * IsValid ends any undo batch the rows left open, copies each bookmark's current destination into
 * empty parameters and hands Values to the FixElement.
 */
using CyviDor.Model;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Remediation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    class FixBookmarkDestinationViewModel : FixedWizardViewModelBase
    {
        #region Local Fields

        /// <summary>
        /// The step number used by DisplayName. A counter of 3 gives the Step resource text
        /// followed by " 3".
        /// </summary>
        int _pageCounter;

        List<FixObjectGUIElement> _fixObjectGuiElements;
        /// <summary>
        /// Holds one parameter per row, in build order. IsValid walks this list by index alongside
        /// _valueElements, so the two lists must stay the same length.
        /// </summary>
        List<GuiParameter> Values;
        /// <summary>
        /// Holds the bookmark element of the last row built.
        /// </summary>
        BookMarkElement ViewModel;
        /// <summary>
        /// Holds the bookmark element of each row, in the same order as Values.
        /// </summary>
        List<BookMarkElement> _valueElements = new List<BookMarkElement>();
        List<BookmarkDestinationProperties> _SelectedItems;

        #endregion

        #region Constructor

        public FixBookmarkDestinationViewModel(List<FixObjectGUIElement> fixObjectGuiElements, FixElement element, int pageCounter)
            : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "FixBookmarkDestinationViewModel", "Begin");
            Values = new List<GuiParameter>();
            _fixObjectGuiElements = fixObjectGuiElements;
            _pageCounter = pageCounter;
            CreateDestinationGUI();
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "FixBookmarkDestinationViewModel", "Finish");
        }
        #endregion

        #region Method

        /// <summary>
        /// Update the GUI for Bookmark Destination
        /// </summary>
        public void CreateDestinationGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "CreateDestinationGUI", "Begin");
            // Appends to Values and _valueElements without clearing them, so a second call adds a
            // second set of entries.
            var Items = new List<BookmarkDestinationProperties>();
            foreach (var fixObjectGuiElement in _fixObjectGuiElements)
            {
                // GUI elements with no default value get no row, parameter or element. Values can
                // then be shorter than the input list while still lining up with _valueElements.
                if (fixObjectGuiElement.DefaultValue != null)
                {
                    var Val = fixObjectGuiElement.DefaultValue as IBookmark;
                    BookMarkElement tagElement = null;
                    // When the model's object is not an IBookmarkViewModel, null is recorded as
                    // the element, and IsValid skips that index.
                    if (((IModelElement)Val).GetObject() is IBookmarkViewModel)
                    {
                        tagElement = (((IModelElement)Val).GetObject() as IBookmarkViewModel).Element;
                    }

                    var GuiParameter = new GuiParameter(fixObjectGuiElement.Label);
                    GuiParameter.PropertyChanged -= guiParameter_PropertyChanged;
                    GuiParameter.PropertyChanged += guiParameter_PropertyChanged;
                    Values.Add(GuiParameter);
                    _valueElements.Add(tagElement);
                    ViewModel = tagElement;
                    Items.Add(new BookmarkDestinationProperties(tagElement, GuiParameter));
                }
                // The same Items list is assigned on every pass, so only the first assignment
                // changes the reference and raises SelectedItems. An empty input list leaves
                // SelectedItems null.
                SelectedItems = Items;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "CreateDestinationGUI", "Finish");
        }

        void guiParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "guiParameter_PropertyChanged", "Begin");
            if (e.PropertyName == "Value")
            {
                var param = sender as GuiParameter;
                var selectedparam = _fixObjectGuiElements.FirstOrDefault(t => t.Label == param.Label);
                FixElement.FixedPropertyChanged("IsValid");
            }
            else if (e.PropertyName == "ErrorMessage")
            {
                // An error message is only logged as a warning and does not affect IsValid.
                LogManager.WriteMessage(((GuiParameter)sender).ErrorMessage, EventLogEntryType.Warning, true, false);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "guiParameter_PropertyChanged", "Finish");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the name of the display, For which is to be displayed in wizard pane .
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName => SataLiteResources.UI.Step + " " + _pageCounter;

        /// <summary>
        /// Gets or sets the bookmark destination items shown in the wizard.
        /// </summary>

        public List<BookmarkDestinationProperties> SelectedItems
        {
            get { return _SelectedItems; }
            set
            {
                // Uses a reference comparison, so assigning the same list again raises nothing.
                if (_SelectedItems != value)
                {
                    _SelectedItems = value;
                    RaisePropertyChanged(() => this.SelectedItems);
                }
            }
        }
        #endregion

        #region Overridded method

        /// <summary>
        /// Method to decide if the destinations are valid and also decide enabling for next button.
        /// </summary>
        /// <returns>bool.</returns>
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "IsValid", "Begin");
            // Ends the batch left open by the property setters, so the edits made on this step
            // form one change set before the destinations are read.
            if (UndoService.Current[DocumentFactory.GetDocument()].IsInBatch)
            {
                UndoService.Current[DocumentFactory.GetDocument()].EndChangeSetBatch();
            }
            if (Values.ToList().Count > 0)
            {
                for (int i = 0; i < Values.Count; i++)
                {
                    var param = Values[i];
                    var element = _valueElements[i];
                    if (element == null)
                    {
                        continue;
                    }
                    var Value = ((IBookmark)element.ModelElement).GetDestination();
                    // Fills only empty parameters. A null Value with destination D becomes D,
                    // while a parameter that already holds a value keeps it.
                    if (param.Value == null && param.Value != Value)
                    {
                        param.Value = Value;
                    }

                }
                // The FixElement receives this same list rather than a copy.
                FixElement.GuiParameters = Values;
                LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "IsValid", "Finish");
                return true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixBookmarkDestinationViewModel", "IsValid", "Finish");
            // With no rows there is nothing to hand over, so the step reports that it is not
            // valid.
            return false;
        }
        #endregion
    }
}
