using System;
using System.Windows;
using System.Windows.Data;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters
{
    /// <summary>
    /// Maps true to Visible and false to Collapsed. Non-bool input, including null, passes through
    /// unchanged.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value,
            Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToVisibilityConverter", "Convert", "Begin");
            // A null from a bool? source is not a bool, so it takes the pass-through path.
            if (value is bool)
            {
                Visibility visibility = ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToVisibilityConverter", "Convert", "Finish");
                return visibility;
            }

            // If the value is not valid (or null)
            // we return the value itself.
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToVisibilityConverter", "Convert", "Finish");
            return value;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // One-way only. Any TwoWay binding that uses this converter throws here.
            throw new NotSupportedException(GarsaNex.LanteTro.PDF.SataLiteResources.Exceptions.NOTCONVERTBACK);
        }
    }

    /// <summary>
    /// Returns a bool, not a Visibility. The result is true when any input is a true bool.
    /// </summary>
    public class MultiBooleanToVisibilityConverter : IMultiValueConverter
    {
        // Input param type is bool[] and the return is a bool that is true if any input is true
        public object Convert(object[] values,
            Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultiBooleanToVisibilityConverter", "Convert", "Begin");
            bool result = false;
            try
            {
                // A null values array throws inside the try. The catch swallows it and the result
                // stays false.
                foreach (var value in values)
                {
                    if (value is bool)
                    {
                        // Non-bool entries such as DependencyProperty.UnsetValue are skipped. The
                        // loop stops at the first true, so [false, "x", true] gives true, and []
                        // or [false, UnsetValue] gives false.
                        result = (bool)value;
                        // If any of it is true, break
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "MultiBooleanToVisibilityConverter", "Convert", "Finish");
            return result;
        }

        // No need to code the ConvertBack function as Visibility to bool is not required
        public object[] ConvertBack(object value,
                                  Type[] targetTypes,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // One-way only. Any TwoWay MultiBinding that uses this converter throws here.
            throw new NotSupportedException(GarsaNex.LanteTro.PDF.SataLiteResources.Exceptions.NOTCONVERTBACK);
        }
    }

    /// <summary>
    /// This converter is copy of BooleanToVisibilityConverter but hides evetrything instead of collapsing
    /// </summary>
    public class BooleanToHiddenConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value,
            Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToHiddenConverter", "Convert", "Begin");
            if (value is bool)
            {
                // Hidden keeps the element's layout space, whereas Collapsed removes it. Non-bool
                // input passes through unchanged.
                Visibility visibility = ((bool)value) ? Visibility.Visible : Visibility.Hidden;
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToHiddenConverter", "Convert", "Finish");
                return visibility;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "BooleanToHiddenConverter", "Convert", "Finish");
            return value;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value,
                                  Type targetType,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // One-way only. Any TwoWay binding that uses this converter throws here.
            throw new NotSupportedException(GarsaNex.LanteTro.PDF.SataLiteResources.Exceptions.NOTCONVERTBACK);
        }
    }

    /// <summary>
    /// The parameter is the name of a SelectionType member. Convert returns whatever
    /// SelectionTypeHelper.IncludeValue gives for the bound value and that member.
    /// </summary>
    public class SelectionTypeConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeConverter", "Convert", "Begin");
            bool result = false;
            SelectionType requested;
            // A non-string parameter makes this cast throw. A null or unknown name, or a value
            // that is not a SelectionType, yields false.
            if (Enum.TryParse<SelectionType>((string)parameter, out requested))
            {
                if (value is SelectionType)
                {
                    result = SelectionTypeHelper.IncludeValue((SelectionType)value, requested);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeConverter", "Convert", "Finish");
            return result;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeConverter", "ConvertBack", "Begin");
            SelectionType result;
            // The bound value is ignored, so the parameter's member is returned whether the
            // control was checked or cleared. TryParse also accepts numeric strings such as "7",
            // even if no member has that value.
            if (!Enum.TryParse<SelectionType>((string)parameter, out result))
            {
                // A parameter that is not a member name throws ArgumentException instead of
                // leaving the source unchanged.
                throw new ArgumentException(String.Format(Exceptions.SelectionTypeConvertException, parameter));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectionTypeConverter", "ConvertBack", "Finish");
            return result;
        }
    }
}
