using System;
using System.Windows.Data;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters
{
    /// <summary>
    /// This converter is used to make sure the enum value in RadioButtons
    /// </summary>
    public class LogicalOperationTypeConverter : IValueConverter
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
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogicalOperationTypeConverter", "Convert", "Begin");
            // The parameter must be the same type as the value, for example an x:Static enum
            // member. A plain string "And" never equals an enum value. A null value throws here.
            bool result = value.Equals(parameter);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogicalOperationTypeConverter", "Convert", "Finish");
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
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogicalOperationTypeConverter", "ConvertBack", "Begin");
            // DoNothing on uncheck leaves the source holding the value written by the radio button
            // that was just checked.
            object result = value.Equals(true) ? parameter : Binding.DoNothing;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "LogicalOperationTypeConverter", "ConvertBack", "Finish");
            return result;
        }
    }
}
