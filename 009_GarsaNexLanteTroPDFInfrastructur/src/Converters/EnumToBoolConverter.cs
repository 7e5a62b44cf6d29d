using System;
using System.Windows.Data;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters {
    /// <summary>
    /// Convert compares by name text, not by numeric value; ConvertBack needs targetType to be the
    /// enum type itself.
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(bool))]
    public class EnumToBoolConverter : IValueConverter {

        /// <summary>
        /// Checks if the value is the same as the parameter
        /// <param name="value">The value from the accessor</param>
        /// <param name="targetType">The target type, if need convert type</param>
        /// <param name="parameter">The parameter, what we comparing with</param>
        /// <param name="culture">The culture, what we pass to the value by Invariant value</param>
        /// <see>http://stackoverflow.com/questions/397556/how-to-bind-radiobuttons-to-an-enum</see></summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A null value or parameter reads as unchecked rather than throwing.
            if( value == null || parameter == null )
                return false;
            string checkValue = value.ToString();
            string targetValue = parameter.ToString();
            // Case is ignored here, so value Top with parameter "top" gives true.
            return checkValue.Equals( targetValue, StringComparison.InvariantCultureIgnoreCase );
        }


        /// <summary>
        /// Check if the value is true, and parameter is not null, and then convert it back to the enum
        /// <param name="value">The value from the accessor</param>
        /// <param name="targetType">The target type, if need convert type</param>
        /// <param name="parameter">The parameter, what we comparing with</param>
        /// <param name="culture">The culture, what we pass to the value by Invariant value</param>
        /// <see>http://stackoverflow.com/questions/397556/how-to-bind-radiobuttons-to-an-enum</see></summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture) {
            if( value == null || parameter == null )
                return null;
            // The unboxing cast throws InvalidCastException unless value is a bool.
            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            // Only a checked state yields an enum. Enum.Parse here is case-sensitive, unlike
            // Convert, so the parameter must match the member's exact spelling.
            if( useValue )
                return Enum.Parse( targetType, targetValue );

            return Binding.DoNothing;
        }
    }
}
