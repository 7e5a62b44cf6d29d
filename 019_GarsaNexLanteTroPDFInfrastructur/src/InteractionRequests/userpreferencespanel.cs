using System.Collections.Generic;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Carries UserPreferencesPanel notification data between interaction requester and the request handler, 
    /// which finally do launch the user preferences window.
    /// </summary>

    public class UserPreferencesPanel : Confirmation
    {
        public bool IncludeText { get; set; }

        public bool StandardCompliant { get; set; }

        /// <summary>
        /// Expected to match one of the entries in HeadingsLevelList, which may be null until it is
        /// assigned.
        /// </summary>
        public string SelectedHeadingLevel { get; set; }

        public List<string> HeadingsLevelList { get; set; }

        public bool KeepReportFilter { get; set; }
    }


     
}
