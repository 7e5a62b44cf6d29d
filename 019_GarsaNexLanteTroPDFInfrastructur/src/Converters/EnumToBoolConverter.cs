using System;
using System.Windows.Data;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters
{
    /// <summary>
    /// This converter is used to enum value in radiobuttons
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(bool))]
    public class EnumToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "Convert", "Begin");
            // A null source value or a missing ConverterParameter leaves the radio button
            // unchecked.
            if (value == null || parameter == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "Convert", "Finish");
                return false;
            }
            string checkValue = value.ToString(); // Value from application's end, which needs to be updated
            string targetValue = parameter.ToString(); // Value specified in the XAML
            // The match compares text, ignoring case. The enum value Red matches the parameter
            // "red". A flags combination only matches its full ToString text, such as "A, B".
            bool result = checkValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "Convert", "Finish");
            return result;
        }

        /// <summary>
        /// Converts the value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "ConvertBack", "Begin");

            // A null on either side writes null back to the source.
            if (value == null || parameter == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "ConvertBack", "Finish");
                return null;
            }

            // The value must be a bool. Any other type makes this cast throw.
            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            if (useValue)
            {
                // An enum target gets the parameter parsed into that enum, and Enum.Parse throws
                // for a name it does not define. Any other target gets the parameter string.
                var asEnum = targetType.IsEnum ? Enum.Parse(targetType, targetValue) : targetValue;
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "ConvertBack", "Finish");
                return asEnum;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "EnumToBoolConverter", "ConvertBack", "Finish");
            // Unchecking a radio button leaves the source as it is. Only the checked button
            // supplies a value.
            return Binding.DoNothing;
        }
    }
}
