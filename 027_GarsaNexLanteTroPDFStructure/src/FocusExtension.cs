/*
 * Defines an attached IsFocused flag that lets a binding move keyboard focus: setting it to true
 * on an element calls Focus on it, while setting it to false does nothing.
 */
using System.Windows;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public static class FocusExtension
    {
        /// <summary>
        /// The change callback runs only when the value actually changes, so to focus the element
        /// again the flag must go back to false before it is set to true.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension),
            new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "GetIsFocused", "Begin");
            bool temp = (bool) obj.GetValue(IsFocusedProperty);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "GetIsFocused", "Finish");
            return temp;
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "SetIsFocused", "Begin");
            obj.SetValue(IsFocusedProperty, value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "SetIsFocused", "Finish");
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "OnIsFocusedPropertyChanged", "Begin");
            // Attaching the property to a DependencyObject that is not a UIElement makes this cast
            // throw.
            var uie = (UIElement)d;
            if ((bool)e.NewValue)
            {
                uie.Focus();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FocusExtension", "OnIsFocusedPropertyChanged", "Finish");
        }
    }

}
