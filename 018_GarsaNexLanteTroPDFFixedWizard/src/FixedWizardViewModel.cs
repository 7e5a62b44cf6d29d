using System;
using System.Collections.Generic;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Remediation;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// The fix wizard: a step to choose the fix, a step to choose among its nested fixes when it has
    /// some, then a step for the values it asks for. Next on the last step hands the values to the
    /// chosen fix object and asks the view to close; the caller then applies the fix.
    /// </summary>
    public class FixedWizardViewModel : NotificationObject
    {
        private int _pageCounter = 1;
        private FixedWizardViewModelBase _currentPage;

        public FixedWizardViewModel(ResultObject resultObject, List<IFixObject> fixObjects)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardViewModel", "FixedWizardViewModel", "Begin");
            FixElement = new FixElement { ID = resultObject.ValidateResult.FixObjectId };
            FixElement.PropertyChanged += (s, e) => MoveNextCommand.RaiseCanExecuteChanged();
            MoveNextCommand = new DelegateCommand(MoveNext, () => CurrentPage != null && CurrentPage.IsValid());
            SkipCommand = new DelegateCommand(Skip);
            CurrentPage = new FixOptionsViewModel(resultObject, FixElement, _pageCounter, fixObjects);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardViewModel", "FixedWizardViewModel", "Finish");
        }

        public event EventHandler RequestClose;

        public FixElement FixElement { get; private set; }

        public DelegateCommand MoveNextCommand { get; private set; }

        /// <summary>Closes the wizard without fixing; the caller reads "Skip" from commandType.</summary>
        public DelegateCommand SkipCommand { get; private set; }

        public FixedWizardViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                _currentPage = value;
                RaisePropertyChanged(() => CurrentPage);
                RaisePropertyChanged(() => ApplyChangesVisability);
                MoveNextCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>Apply the fix to every result of the same check, not only the chosen one.</summary>
        public bool ApplyChangesChecked { get; set; }

        /// <summary>Applying to all results is offered on the step where values are entered.</summary>
        public bool ApplyChangesVisability
        {
            get { return CurrentPage is FixObjectGuiElementsViewModel; }
        }

        /// <summary>
        /// Set when the user changed a value while applying to all: every result then gets the
        /// user's values instead of its own defaults.
        /// </summary>
        public bool UseCurrentValues { get; set; }

        private void Skip()
        {
            FixElement.commandType = "Skip";
            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        private void MoveNext()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardViewModel", "MoveNext", "Begin");
            // IsValid first: on the first step it is what records the chosen fix.
            if (CurrentPage == null || !CurrentPage.IsValid() || !(FixElement.FixObject is IFixObject fixObject))
            {
                return;
            }

            FixedWizardViewModelBase next = null;
            if (CurrentPage is FixOptionsViewModel || CurrentPage is NestedFixOptionsViewModel)
            {
                next = NextPage(fixObject);
            }

            if (next != null)
            {
                CurrentPage = next;
            }
            else
            {
                Finish(fixObject);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardViewModel", "MoveNext", "Finish");
        }

        /// <summary>
        /// The step that follows the choice of a fix: its nested fixes, or the editor its inputs
        /// ask for; null when the fix needs no input.
        /// </summary>
        private FixedWizardViewModelBase NextPage(IFixObject fixObject)
        {
            List<IFixObject> nested = fixObject.GetNestedFixObjects();
            if (nested != null && nested.Count > 0)
            {
                return new NestedFixOptionsViewModel(nested, FixElement, ++_pageCounter);
            }

            List<FixObjectGUIElement> guiElements = fixObject.GetFixObjectGuiElements();
            if (guiElements == null || guiElements.Count == 0)
            {
                return null;
            }

            FixElement.GuiParameters = null;
            return InputPage(fixObject, guiElements);
        }

        /// <summary>The step that asks for the fix's inputs, by the kind of its first input.</summary>
        private FixedWizardViewModelBase InputPage(IFixObject fixObject, List<FixObjectGUIElement> guiElements)
        {
            switch (guiElements.First().GUIType)
            {
                case GUIElementType.GUI_ELEMENT_TABLE_EDITOR:
                    return new FixTableToolsViewModel(guiElements, FixElement, ++_pageCounter);
                case GUIElementType.GUI_ELEMENT_ROLEMAP_EDITOR:
                    return new FixRolemapViewModel(FixElement, ++_pageCounter);
                case GUIElementType.GUI_ELEMENT_LINK_DESTINATION:
                    return new FixLinkAnnotationViewModel(fixObject, FixElement, ++_pageCounter);
                case GUIElementType.GUI_ELEMENT_BOOKMARK_DESTINATION:
                    return new FixBookmarkDestinationViewModel(guiElements, FixElement, ++_pageCounter);
                default:
                    return new FixObjectGuiElementsViewModel(guiElements, FixElement, ++_pageCounter, this);
            }
        }

        /// <summary>
        /// Gives the entered values to the chosen fix, keyed by their labels, records how the
        /// caller is to copy the fix for each result, and closes the wizard.
        /// </summary>
        private void Finish(IFixObject fixObject)
        {
            if (FixElement.GuiParameters != null)
            {
                foreach (GuiParameter parameter in FixElement.GuiParameters)
                {
                    fixObject.SetFixParameters(parameter.Label, parameter.GuiType == "int" ? (object)parameter.IntValue : parameter.Value);
                }
            }

            FixElement.ApplyChangesToAll = ApplyChangesChecked;
            FixElement.UserFixOptions = !ApplyChangesChecked || UseCurrentValues ? UserFixOptions.USE_USER_PROVIDED_VALUES : UserFixOptions.None;
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
