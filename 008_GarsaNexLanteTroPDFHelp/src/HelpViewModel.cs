using System;
using System.ComponentModel.Composition;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Help
{
    /// <summary>
    /// View model of the Help panel: the address of the help that the user settings name
    /// (setting HelpUrl), shown by the view.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HelpViewModel
    {
        /// <summary>
        /// Null when the setting is empty or not an absolute address.
        /// </summary>
        public Uri HelpUrl
        {
            get
            {
                Uri url;
                return Uri.TryCreate(AppConfig.GetUserSettings("HelpUrl"), UriKind.Absolute, out url) ? url : null;
            }
        }
    }
}
