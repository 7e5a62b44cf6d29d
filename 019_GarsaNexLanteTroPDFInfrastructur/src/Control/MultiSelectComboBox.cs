using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control
{
    /// <summary>
    /// The combo box of the filter rows (results filter, find/replace and tag search font
    /// filters). A plain WPF ComboBox; its callers only name it, focus it and release it.
    /// </summary>
    public class MultiSelectComboBox : ComboBox
    {
    }
}
