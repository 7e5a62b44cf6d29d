/*
 * Attached bool property that moves keyboard focus to an element when the property changes from
 * false to true, so a binding can drive focus.
 */
using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control {
    public static class CustomFocusManager {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(CustomFocusManager),
                                                new PropertyMetadata {
                                                    PropertyChangedCallback = (obj, e) => {
                                                        // Focus runs only on a false-to-true change, so a
                                                        // value that stays true will not refocus until it is
                                                        // reset to false first; elements that are not
                                                        // IInputElement are ignored.
                                                        if( (bool)e.NewValue && !(bool)e.OldValue )
                                                            if( obj is IInputElement ) ((IInputElement)obj).Focus();
                                                    }
                                                });

        public static bool GetIsFocused(UIElement element) {
            return (bool)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(UIElement element, bool value) {
            element.SetValue(IsFocusedProperty, value);
        }
    }
}
