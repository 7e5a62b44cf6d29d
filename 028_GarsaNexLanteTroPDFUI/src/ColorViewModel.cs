/*
 * Pairs a color with a display name. Brush builds a new SolidColorBrush from the current Color on
 * every read.
 */
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.UI
{
    public class ColorViewModel
    {
        public Color Color { get; set; }
        public Brush Brush
        {
            get
            {
                return new SolidColorBrush(Color);
            }
        }
        public string Name { get; set; }

        public override string ToString()
        {
            return string.Format("Physical view highlight color {0} ", Name);
        }
    }

}
