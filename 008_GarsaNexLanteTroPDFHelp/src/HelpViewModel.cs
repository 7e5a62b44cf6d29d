using System;
using System.ComponentModel.Composition;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Help
{
    /// <summary>
    /// View model of the Help panel: the address of the help that the user settings name
    /// (setting HelpUrl), shown by the view. The checker exports its own setting's value.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HelpViewModel
    {
        /// <summary>
        /// The checker's HelpUrl setting, from its bootstrapper; null in the editor.
        /// </summary>
        [Import("HelpUrl", AllowDefault = true)]
        public string CheckerHelpUrl { get; set; }

        /// <summary>
        /// Null when the setting is empty or not an absolute address.
        /// </summary>
        public Uri HelpUrl
        {
            get
            {
                Uri url;
                return Uri.TryCreate(CheckerHelpUrl ?? AppConfig.GetUserSettings("HelpUrl"), UriKind.Absolute, out url) ? url : null;
            }
        }
    }
}
