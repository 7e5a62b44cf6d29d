/*
 * Code-behind for the fix wizard window. It creates the wizard view model from the result object
 * and fix objects, listens for the view model's close request, and turns a non-null FixElement
 * into a positive dialog result. Pressing Enter without modifiers advances the wizard.
 */
using Remediation;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixedWizardView.xaml
    /// </summary>
    public partial class FixedWizardView
    {
        public FixedWizardView(ResultObject resultObject, List<IFixObject> fixObjects)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "FixedWizardView", "Begin");
            InitializeComponent();
            DataContext = new FixedWizardViewModel(resultObject, fixObjects);

            ((FixedWizardViewModel) DataContext).RequestClose += OnViewModelRequestClose;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "FixedWizardView", "Finish");
        }

        public FixElement Result
        {
            // Reads the FixElement from the wizard view model, so callers get the object that the
            // steps filled in.
            get { return ((FixedWizardViewModel) DataContext).FixElement; }
        }

        private void OnViewModelRequestClose(object sender, EventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "OnViewModelRequestClose", "Begin");

            // Setting DialogResult closes the window: true when a FixElement exists and false
            // otherwise. WPF allows this only when the window was opened with ShowDialog.
            DialogResult = Result != null;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "OnViewModelRequestClose", "Finish");
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "Window_KeyUp", "Begin");

            // Only a bare Return key advances the wizard; combinations with Shift, Ctrl or Alt are
            // ignored.
            if (e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                (DataContext as FixedWizardViewModel).MoveNextCommand.Execute();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixedWizardView", "Window_KeyUp", "Finish");
        }
    }
}
