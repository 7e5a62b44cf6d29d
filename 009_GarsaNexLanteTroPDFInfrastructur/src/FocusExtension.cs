/*
 * Attached bool property that moves keyboard focus to an element when it becomes true, so a
 * binding can ask for focus. The getter and setter wrap GetValue and SetValue with begin and
 * finish logging, and the change callback does the focusing.
 */
using System.Windows;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public static class FocusExtension
    {
        public static bool GetIsFocused(DependencyObject obj)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "GetIsFocused", "Begin");
            bool returnVal = (bool)obj.GetValue(IsFocusedProperty);
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "GetIsFocused", "Finish");
            return returnVal;
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "SetIsFocused", "Begin");
            obj.SetValue(IsFocusedProperty, value);
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "SetIsFocused", "Finish");
        }

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused", typeof(bool), typeof(FocusExtension),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "OnIsFocusedPropertyChanged", "Begin");
            // The cast throws if the property is attached to an object that is not a UIElement.
            var uie = (UIElement)d;
            // Only a change to true focuses. The callback runs only when the value changes, so it
            // must go back to false before another true can focus again.
            if ((bool)e.NewValue)
            {
                // Layout is brought up to date before Focus is called.
                uie.UpdateLayout();
                uie.Focus();
            }
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "OnIsFocusedPropertyChanged", "Finish");
        }
    }
}
