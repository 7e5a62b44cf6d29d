/*
 * Treats two FontElement values as equal only when italic, bold, encoding, color, name, size and
 * font subtype all match.
 */
using System.Text;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FontHelper
    {
        public static bool FontEquals(FontElement a, FontElement b)
        {
            return a.Italic == b.Italic
                && a.Bold == b.Bold
                && a.Encoding == b.Encoding
                && a.Color == b.Color
                && a.Name == b.Name
                && a.Size == b.Size
                && a.FontSubtype == b.FontSubtype;
        }
    }
}
