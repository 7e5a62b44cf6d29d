/*
 * Draws a small filled triangle near the right edge of the adorned column header. It picks one of
 * two shared geometries from Direction each time it renders.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// The arrow drawn on the sorted column header: up for ascending, down for descending.
    /// </summary>
    public class SortAdorner : Adorner
    {
        /// <summary>
        /// Both triangles are 7 wide and 4 high. Ascending has its point at the top, at y 0, and
        /// descending has its point at the bottom, at y 4.
        /// </summary>
        private static readonly Geometry ascending = Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
        private static readonly Geometry descending = Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

        public SortAdorner(UIElement element, ListSortDirection direction) : base(element)
        {
            Direction = direction;
        }

        public ListSortDirection Direction { get; private set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Headers narrower than 20 get no arrow. For a 100 by 25 header, the transform puts
            // the triangle at x 85 to 92 and y 10 to 14, and Pop then removes that transform.
            if (AdornedElement.RenderSize.Width < 20) return;
            drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width - 15, (AdornedElement.RenderSize.Height - 5) / 2));
            drawingContext.DrawGeometry(Brushes.Black, null, Direction == ListSortDirection.Ascending ? ascending : descending);
            drawingContext.Pop();
        }
    }
}
