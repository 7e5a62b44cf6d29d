using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries UpdatesPanel notification data between interaction requester and the request handler, 
    /// which finally do launch the updates window.
    /// </summary>

    public class UpdatesPanel : Confirmation
    {
        /// <summary>
        /// Both flags are separate properties; nothing here keeps them mutually exclusive.
        /// </summary>
        public bool EnableCheckUpdates { get; set; }

        public bool DisableCheckUpdates { get; set; }
    }
}
