using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public interface IPopupWindowActionAware
    {
        /// <summary>
        /// Window hosting the popup, set by the popup action.
        /// </summary>
        Window HostWindow { get; set; }

        /// <summary>
        /// Contains the message that comes from the view model that should be displayed inside the notification.  This is
        /// a two way communication so the view model that fired the interaction request can retrieve that action that was taken
        /// by the user.
        /// </summary>
        Notification HostNotification { get; set; }
    }
}
