using System;
using System.Globalization;
using System.Windows.Data;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters {

    /// <summary>
    /// Provides a converter that converts a string value to a SelectionType and vise-versa.
    /// </summary>
    public class SelectionTypeConverter : IValueConverter {

        /// <summary>
        /// Converts a string representing a SelectionType to a bool value.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        /// <param name="targetType">The type of binding target.</param>
        /// <param name="parameter">A SelectionType that will indicate type of bool value to return.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>A bool value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            bool result = false;
            SelectionType selectionTypeParameter;

            // The parameter cast throws if it is not a string. TryParse also accepts combined
            // names, so "Tags, Artifacts" parses as 48. A value that is not a boxed SelectionType
            // gives false.
            if( Enum.TryParse( ( string )parameter, out selectionTypeParameter ) && (value is SelectionType) )
                result = SelectionTypeHelper.IncludeValue( ( SelectionType )value, selectionTypeParameter );

            return result;
        }

        /// <summary>
        /// Converts the parameter string back to a SelectionType.
        /// </summary>
        /// <param name="value">The value from the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">A string naming a SelectionType.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>The SelectionType named by the parameter.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            SelectionType selectionTypeParameter;

            // The bound value is ignored: the result is always the parameter's SelectionType. A
            // name that does not parse raises ArgumentException with the resource message.
            if( !Enum.TryParse( ( string )parameter, out selectionTypeParameter ) )
                throw new ArgumentException( String.Format( Exceptions.SelectionTypeConvertException, parameter ) );

            return selectionTypeParameter;
        }
    }
}
