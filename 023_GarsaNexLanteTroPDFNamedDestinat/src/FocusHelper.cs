using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// Gives an element logical and keyboard focus once the pending layout has run, so a text box
    /// in a freshly generated list item can take it.
    /// </summary>
    public static class FocusHelper
    {
        public static void Focus(UIElement element)
        {
            element.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                element.Focus();
                Keyboard.Focus(element);
            }));
        }
    }
}
