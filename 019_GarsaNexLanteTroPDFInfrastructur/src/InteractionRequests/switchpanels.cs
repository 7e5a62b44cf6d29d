/*
 * Notification carrying one selected string, shown by PopupWindowAction through DialogPopup.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public class SwitchPanels : Notification
    {
        public string Selected { get; set; }
    }
}
