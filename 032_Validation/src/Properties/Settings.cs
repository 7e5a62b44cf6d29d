using System.Configuration;

namespace Validation
{
    /// <summary>
    /// The settings of the validation library: where the checker keeps its configuration, and the
    /// minimum annotation size of the target-size check.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Registry key whose ConfigurationPath value names the checkpoint configuration folder.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue(@"HKEY_CURRENT_USER\Software\GarsaNex\LanteTro\Checker")]
        public string CheckerConfigurationPath
        {
            get { return (string)this["CheckerConfigurationPath"]; }
        }

        /// <summary>
        /// The checkpoint configuration folder used when the registry names none.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("/tmp/LanteTro/Checker/")]
        public string DefaultConfigurationPath
        {
            get { return (string)this["DefaultConfigurationPath"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("24")]
        public int MinimumAnnotationWidth
        {
            get { return (int)this["MinimumAnnotationWidth"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("24")]
        public int MinimumAnnotationHeight
        {
            get { return (int)this["MinimumAnnotationHeight"]; }
        }
    }
}
