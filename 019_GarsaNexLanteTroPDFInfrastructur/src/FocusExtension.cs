namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using System.Windows;
    using LoggerLibrary;
    /// <summary>
    /// This extension is responsible for focus on UI element.
    /// We can use it in any UIElement.
    /// For example: Bookmark title.
    /// </summary>
    public static class FocusExtension
    {
        #region Public static methods

        /// <summary>
        /// Gets focus dependency property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The focus value.</returns>
        public static bool GetIsFocused(DependencyObject obj)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "GetIsFocused", "Begin");
            // Unset elements return the registered default, false.
            var focusedVal = (bool)(obj.GetValue(IsFocusedProperty));
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "GetIsFocused", "Finish");
            return focusedVal;
        }

        /// <summary>
        /// Sets focus dependency property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The focus value.</param>
        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "SetIsFocused", "Begin");
            obj.SetValue(IsFocusedProperty, value);
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "SetIsFocused", "Finish");
        }

        /// <summary>
        /// This dependency property is responsible for focus current control.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
           DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension), new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        #endregion Public static methods

        #region Private methods

        /// <summary>
        /// This method is called when focus property has been changed.
        /// Responsible for focus on UIElement and update Layout.
        /// </summary>
        /// <param name="d">The sender.</param>
        /// <param name="e">The arguments on property changes.</param>
        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "OnIsFocusedPropertyChanged", "Begin");
            // The cast throws unless the property is attached to a UIElement.
            var uie = (UIElement)d;
            // Only a change to true moves focus, and setting false leaves focus where it is. The
            // callback runs only when the value changes, so to focus again the bound value must go
            // false and then true.
            if ((bool)e.NewValue)
            {
                // Runs any pending layout pass first, so an element just made visible is arranged
                // before focus is requested.
                uie.UpdateLayout();
                uie.Focus();
            }
            ActionLogger.GetInstance.Log("Infrastructure", "FocusExtension", "OnIsFocusedPropertyChanged", "Finish");
        }

        #endregion Private methods
    }
}
