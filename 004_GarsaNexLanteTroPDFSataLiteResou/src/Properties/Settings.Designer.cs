// Application settings read by AppConfig and CheckerAppConfig: the help addresses written into
// their built-in default configuration, which name the help pages shipped in the program's folder
// (008) as file addresses on this machine.
namespace GarsaNex.LanteTro.PDF.SataLiteResources.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Help.html")]
        public string CommonlookPDFHelpUrl
        {
            get { return InProgramFolder((string)(this["CommonlookPDFHelpUrl"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ValidatorHelp.html")]
        public string ValidatorHelpUrl
        {
            get { return InProgramFolder((string)(this["ValidatorHelpUrl"])); }
        }

        // A relative address names a file in the program's folder.
        private static string InProgramFolder(string address)
        {
            global::System.Uri uri;
            return global::System.Uri.TryCreate(address, global::System.UriKind.Absolute, out uri) ? address
                : new global::System.Uri(global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(typeof(Settings).Assembly.Location), address)).AbsoluteUri;
        }
    }
}
