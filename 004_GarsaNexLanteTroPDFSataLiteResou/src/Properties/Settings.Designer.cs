// Application settings read by AppConfig and CheckerAppConfig: the help addresses written into
// their built-in default configuration. They point at this machine.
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
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/help/")]
        public string CommonlookPDFHelpUrl
        {
            get { return ((string)(this["CommonlookPDFHelpUrl"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/help/validator/")]
        public string ValidatorHelpUrl
        {
            get { return ((string)(this["ValidatorHelpUrl"])); }
        }
    }
}
