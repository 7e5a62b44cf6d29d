/*
 * Attached boolean property that moves keyboard focus to the element it is set on, so a view model
 * can request focus by binding a flag. Writing IsFocused, through SetIsFocused or a binding, runs
 * the change callback. The callback calls Focus only when the value goes from false to true, so
 * the flag has to be reset to false before focus can be requested again.
 */
using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control
{
    public static class CustomFocusManager
    {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(CustomFocusManager), new PropertyMetadata
            {
                PropertyChangedCallback = (obj, e) =>
                {
                    // Old false and new true focuses the element; true to false only clears the
                    // flag and focuses nothing.
                    if ((bool)e.NewValue && !(bool)e.OldValue)
                    {
                        // Targets that are not IInputElement are skipped without any error.
                        if (obj is IInputElement inputElement)
                    {
                        inputElement.Focus();
                    } 
                    }
                }
            });

        public static bool GetIsFocused(UIElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"CustomFocusManager", @"GetIsFocused", @"Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"CustomFocusManager", @"GetIsFocused", @"Finish");
            return (bool)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(UIElement element, bool value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"CustomFocusManager", @"SetIsFocused", @"Begin");
            element.SetValue(IsFocusedProperty, value);
            LoggerLibrary.ActionLogger.GetInstance.Log(@"Infrastructure", @"CustomFocusManager", @"SetIsFocused", @"Finish");
        }
    }
}
