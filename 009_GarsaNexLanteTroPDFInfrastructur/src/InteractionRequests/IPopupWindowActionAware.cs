using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests {

    /// <summary>
    /// Provides an interface that identify an object that is aware of popup window actions.
    /// </summary>
    public interface IPopupWindowActionAware {
        /// <summary>
        /// Both properties are settable from outside, and nothing here guarantees they are assigned
        /// before use.
        /// </summary>
        Window HostWindow { get; set; }
        Notification HostNotification { get; set; }
    }
}
