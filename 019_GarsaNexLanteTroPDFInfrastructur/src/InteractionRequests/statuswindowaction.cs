using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries document status notification data between interaction requester and the request handler, 
    /// which finally do launch the statusbox window.
    /// </summary>
    public class StatusWindowAction : Confirmation
    {
        /// <summary>
        /// Gets or sets document status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Get or sets status description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets comments
        /// </summary>
        public string Comments { get; set; }
    }
}
