// Written from its callers (FindReplaceDialog.xaml, SearchTagsView.xaml): one dot of the busy spinner that
// those views lay out on a rotating canvas. A plain WPF element.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class Block : Border
    {
        public Block()
        {
            Width = Height = 4;
            CornerRadius = new CornerRadius(2);
            Background = Brushes.Gray;
        }
    }
}
