using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    #region AboutWindowAction

    ///<summary>
    /// Carries aboutbox notification data between interaction requesters and infracstructure aboutbox request handlers, 
    /// which finally do launch the aboutbox window.
    /// </summary>

    public class AboutWindowAction : Confirmation
    {
        /// <summary>
        /// Gets or sets the license type to be displayed in the aboutbox
        /// </summary>
        public string LicenseType { get; set; }

        public string ProductKey { get; set; }

        public string ClientName { get; set; }

        /// <summary>
        /// Hides the client row when no client name is set; empty and null are treated alike.
        /// </summary>
        public bool ClientVisibility
        {
            get
            {
                return !string.IsNullOrEmpty(ClientName);
            }
        }

        public string ProductText
        {
            get
            {
                // A null or empty key displays the concurrent-user text instead of a key.
                if (!string.IsNullOrEmpty(ProductKey))
                    return string.Format("Product key:  {0}", ProductKey);
                else
                    return "Concurrent user";
            }
        }

        public string YearText
        {
            get
            {
                // Reads the local clock on each access.
                return DateTime.Now.Year.ToString();
            }
        }
    }
    #endregion AboutWindowAction  
}
