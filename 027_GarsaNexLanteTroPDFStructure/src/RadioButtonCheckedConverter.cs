/*
 * Two-way converter that binds a group of radio buttons to one bool: each button carries true or
 * false as its parameter and shows as checked when the source matches it.
 */
using System;
using System.Windows.Data;

namespace GarsaNex.LanteTro.PDF.Structure
{
    class RadioButtonCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "RadioButtonCheckedConverter", "Convert", "Begin");
            if (value != null)
            {
                // Both sides go through bool.Parse on their text, so "True" and "false" work
                // case-insensitively and any other text throws FormatException. Example: source
                // true with parameter "False" returns false. A null source returns false without
                // reading the parameter.
                var isChecked = bool.Parse(value.ToString());
                var radioButtonValue = bool.Parse(parameter.ToString());
                if (isChecked == radioButtonValue)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "RadioButtonCheckedConverter", "Convert", "Finish");
                    return true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "RadioButtonCheckedConverter", "Convert", "Finish");
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "RadioButtonCheckedConverter", "ConvertBack", "Begin");
            // The checked button writes its own parameter as a bool; the button that becomes
            // unchecked leaves the source as it is. A null parameter throws.
            var radioButtonValue = bool.Parse(parameter.ToString());
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "RadioButtonCheckedConverter", "ConvertBack", "Finish");
            // true.Equals matches only a boxed bool true, not the string "True".
            return true.Equals(value) ? radioButtonValue : Binding.DoNothing;
        }
    }
}
