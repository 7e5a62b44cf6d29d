using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System.Drawing;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters {

    /// <summary>
    /// Provides a converter that converts a string value to System Icon and vise-versa.
    /// </summary>
    [ValueConversion(typeof(String), typeof(BitmapSource))]
    public class SystemIconConverter : IValueConverter {

        /// <summary>
        /// Converts a string representing of a System Icon to SystemIcon.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        /// <param name="type">The type of binding target.</param>
        /// <param name="parameter">A string indicating Icon name.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>A SystemIcon.</returns>
        public object Convert(object value, Type type, object parameter, System.Globalization.CultureInfo culture) {
            // The parameter must name a public static property of SystemIcons, such as "Warning".
            // Otherwise GetProperty returns null and this line throws. The bound value is never
            // read.
            object iconPropertyValue = typeof(SystemIcons).GetProperty(parameter.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).GetValue(null, null);
            Icon systemIcon = (Icon)iconPropertyValue;

            // Int32Rect.Empty takes the whole icon and FromEmptyOptions keeps its own pixel size.
            System.Windows.Media.Imaging.BitmapSource source
                = Imaging.CreateBitmapSourceFromHIcon(
                systemIcon.Handle,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            return source;
        }

        /// <summary>
        /// Not implemented in this class.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type type, object parameter, System.Globalization.CultureInfo culture) {
            // Only one-way bindings may use this converter.
            throw new NotSupportedException();
        }
    }
}
