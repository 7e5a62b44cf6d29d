namespace GarsaNex.LanteTro.PDF.LicenseManager.Properties
{
    /// <summary>
    /// Application settings of the licence client. Both addresses point at this machine.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Address of the licence server (IClientServer over net.tcp).</summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("net.tcp://127.0.0.1:8733/ClientServer")]
        public string ClientServerURL
        {
            get { return (string)this["ClientServerURL"]; }
        }

        /// <summary>Address that answers today's date as ticks on one line.</summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("https://127.0.0.1:8734/GetDate")]
        public string GetDateURL
        {
            get { return (string)this["GetDateURL"]; }
        }
    }
}
