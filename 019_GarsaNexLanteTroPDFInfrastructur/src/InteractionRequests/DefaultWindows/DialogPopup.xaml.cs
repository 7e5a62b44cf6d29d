/*
 * Keyboard-driven switcher window over the ActiveToolWindowsTitle list. Tab, Space or Down steps
 * the selection forward and Shift or Up steps it back, both wrapping at the ends. After each key
 * the selected item's container takes focus. Releasing Ctrl closes the window, and losing
 * activation only hides it. PopUpTemplate supplies the content template, and SelectedTitle is a
 * plain property that nothing here reads or writes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    public partial class DialogPopup : Window
    {

        public DialogPopup()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "DialogPopup", "Begin");
            InitializeComponent();
            // Puts keyboard focus on the title list as soon as the window is built.
            ActiveToolWindowsTitle.Focus();
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "DialogPopup", "Finish");
        }

       
        /// <summary>
        /// Dependency property for PopUpTemplate.
        /// </summary>
        public static readonly DependencyProperty PopUpTemplateProperty
            = DependencyProperty.Register("PopUpTemplate", typeof(DataTemplate), typeof(DialogPopup));

        /// <summary>
        /// Gets/sets the data template for the popup.
        /// </summary>
        public DataTemplate PopUpTemplate
        {
            get { return (DataTemplate)GetValue(PopUpTemplateProperty); }
            set { SetValue(PopUpTemplateProperty, value); }
        }

        /// <summary>
        /// An ordinary auto-property, not a dependency property, so setting it raises no change
        /// notification.
        /// </summary>
        public string SelectedTitle { get; set; }


        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_KeyUp", "Begin");
            // Only the key release of either Ctrl key closes the window, so holding Ctrl while
            // pressing Tab keeps it open and cycles the selection.
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                this.Close();
            };
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_KeyUp", "Finish");
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_Deactivated", "Begin");
            // Hidden rather than closed, so the window object survives deactivation and can be
            // shown again.
            this.Visibility = Visibility.Hidden;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_Deactivated", "Finish");
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_KeyDown", "Begin");
            if (e.Key == Key.Tab || e.Key == Key.Space || e.Key == Key.Down)
            {
                MoveDown();
            }
            else if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.Up)
            {
                MoveUp();
            }
            // For any key while an item is selected, focus moves to that item's container and the
            // key is marked handled, so WPF's own Tab traversal and list navigation do not move
            // the selection again; ContainerFromIndex can return null when no container has been
            // generated yet.
            if (ActiveToolWindowsTitle.SelectedIndex > -1)
            {
                ListBoxItem lbi = (ListBoxItem)ActiveToolWindowsTitle.ItemContainerGenerator.ContainerFromIndex(ActiveToolWindowsTitle.SelectedIndex);
                if (lbi != null)
                    lbi.Focus();
                e.Handled = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "Window_KeyDown", "Finish");
        }

        private void MoveUp()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "MoveUp", "Begin");
            // Wraps backwards: with 5 items, index 0 or no selection (-1) jumps to 4.
            if (ActiveToolWindowsTitle.SelectedIndex > 0)
                ActiveToolWindowsTitle.SelectedIndex = ActiveToolWindowsTitle.SelectedIndex - 1;
            else
                ActiveToolWindowsTitle.SelectedIndex = ActiveToolWindowsTitle.Items.Count - 1;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "MoveUp", "Finish");
        }

        private void MoveDown()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "MoveDown", "Begin");
            // Wraps forwards: with 5 items, index 4 goes to 0, and no selection (-1) becomes 0.
            if (ActiveToolWindowsTitle.SelectedIndex < ActiveToolWindowsTitle.Items.Count - 1)
                ActiveToolWindowsTitle.SelectedIndex = ActiveToolWindowsTitle.SelectedIndex + 1;
            else
                ActiveToolWindowsTitle.SelectedIndex = 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DialogPopup", "MoveDown", "Finish");
        }
    }
}
