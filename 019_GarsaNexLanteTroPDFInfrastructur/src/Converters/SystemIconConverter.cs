using System;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Converters
{
    /// <summary>
    /// The parameter names a public static property of System.Drawing.SystemIcons, such as
    /// "Warning" or "Error". The bound value is ignored.
    /// </summary>
    [ValueConversion(typeof(string), typeof(BitmapSource))]
    public class SystemIconConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="type">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SystemIconConverter", "Convert", "Begin");
            // The name lookup is case-sensitive. An unknown name leaves pi null, and the next line
            // then throws.
            PropertyInfo pi = typeof(SystemIcons).GetProperty(parameter.ToString(), BindingFlags.Static | BindingFlags.Public);
            var icon = (Icon)pi.GetValue(null, null);
            // Int32Rect.Empty copies the whole icon, and FromEmptyOptions keeps its native size.
            // Each call builds a new BitmapSource.
            BitmapSource result = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty,
                                                           System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SystemIconConverter", "Convert", "Finish");
            return result;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="type">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
