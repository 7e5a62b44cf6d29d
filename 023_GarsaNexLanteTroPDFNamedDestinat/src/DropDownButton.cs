using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// A button that opens its ContextMenu below itself when clicked.
    /// </summary>
    public class DropDownButton : Button
    {
        protected override void OnClick()
        {
            base.OnClick();
            if (ContextMenu == null) return;
            ContextMenu.PlacementTarget = this;
            ContextMenu.Placement = PlacementMode.Bottom;
            ContextMenu.IsOpen = true;
        }
    }
}
