/*
 * Wizard page for email activation, where the user pastes an activation key that is checked before
 * being stored on the shared License. A key may carry a URL after a comma. The URL is stripped out
 * and saved as License.UpdateURL. It is also written to the settings XML under the common
 * application data folder when that file exists. The page is valid once the License holds any
 * non-empty activation key.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of Email Activation View Model.
    /// </summary>
    internal class EmailActivationViewModel : ActivationWizardViewModelBase
    {
        /// <summary>
        /// Declare Setting file.
        /// </summary>
        private XmlSettingDocument settingFile;

        /// <summary>
        /// Declare Setting file path.
        /// </summary>
        private string settingsFilePath;
        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.EmailActivationViewModel"/>.
        /// </summary>        
        /// <param name="license"></param>        
        public EmailActivationViewModel(License license) : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationViewModel", "EmailActivationViewModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationViewModel", "EmailActivationViewModel", "Finish");
        }

        /// <summary>
        ///Get the Display Name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SataLiteResources.UI.EmailActivationTitle;                
            }
        }

        /// <summary>
        /// Get System Information.
        /// </summary>
        public string SystemInfo
        {
            get
            {
                return this.License.SystemInformation;
            }
        }

        /// <summary>
        /// Gets or sets the Activation key.
        /// </summary>
        public string ActivationKey
        {
            get
            {
                return this.License.ActivationKey;
            }
            set
            {
                ErrorMessage = null;
                string key = value;
                // Keys shorter than 35 characters are rejected without further checks; a null
                // value throws here.
                if (key.Length < 35)
                {
                    ErrorMessage = Messages.PRODUCT_KEY_LENGTH;
                }
                else
                {
                    // The first five characters hold the expected checksum of the rest of the key.
                    string checkSumCode = key.Substring(0, 5);

                    // "K,U" splits into ["K","U"]; only the element at index 1 is treated as the
                    // URL.
                    var validationKeyWithUrl = key.Split(',');

                    if (validationKeyWithUrl.Count() > 1)
                    {
                        // Commas are removed first and then the URL text, so "K,U" becomes "K"
                        // before the checks below.
                        key = key.Replace(",", "");
                        if (!string.IsNullOrWhiteSpace(validationKeyWithUrl[1]))
                        {
                            key = key.Replace(validationKeyWithUrl[1], "");
                            // The URL is recorded even if a later check rejects the key.
                            this.License.UpdateURL = validationKeyWithUrl[1];
                            if (SettingFile != null)
                                SettingFile.SetUpdateURL(validationKeyWithUrl[1]);
                        }
                    }

                    // The checksum covers everything after the first five characters of the
                    // stripped key and is compared case-insensitively with up to five digits from
                    // Utilities.GetChecksum.
                    string validationKey = key.Substring(5);
                    string checksum = Utilities.GetChecksum(validationKey, 5);

                    if (checksum.ToLower() != checkSumCode.ToLower())
                    {
                        ErrorMessage = Messages.INVALID_CHECKSUM_VALIDATION_KEY;
                    }

                    // At least two colons are required. This check runs last, so its message
                    // replaces the checksum message when both fail.
                    if (Regex.Matches(key, ":").Count < 2)
                    {
                        ErrorMessage = Messages.INVALID_VALIDATION_KEY_FORMAT;
                    }
                }
                
                // Only a key that passes every check replaces the stored one; otherwise the
                // previous key stays.
                if (string.IsNullOrWhiteSpace(ErrorMessage))
                {
                    this.License.ActivationKey = key;
                    RaisePropertyChanged(() => ActivationKey);
                }               

                
                RaisePropertyChanged(() => ErrorMessage);
                this.License.LicensedPropertyChanged("IsValid");
            }
        }

        #region "Methods"

        /// <summary>
        /// Method to check if valid or not.
        /// </summary>
        /// <returns></returns>
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationViewModel", "IsValid", "Begin");
            var returnData = (!string.IsNullOrEmpty(ActivationKey));
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationViewModel", "IsValid", "Finish");
            return returnData;
        }        

        /// <summary>
        /// Gets the setting file.
        /// </summary>
        public XmlSettingDocument SettingFile
        {
            get
            {
                // Loaded lazily and only when the file already exists; it is never created here,
                // so SetUpdateURL is skipped when it is absent.
                if (settingFile == null && !string.IsNullOrWhiteSpace(SettingsFilePath) && System.IO.File.Exists(SettingsFilePath))
                {
                    settingFile = new XmlSettingDocument("LanteTroPDF", SettingsFilePath);
                }
                return settingFile;
            }
        }

        /// <summary>
        /// Gets the setting file path.
        /// </summary>
        public string SettingsFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(settingsFilePath))
                {
                    // Builds CommonApplicationData plus a fixed subfolder and "Setting.xml",
                    // adding a backslash if needed; the path is cached after the first read.
                    string tempFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

                    if (!tempFilePath.EndsWith("\\")) tempFilePath += "\\";

                    tempFilePath += "GarsaNex\\LanteTro PDF\\";

                    settingsFilePath = tempFilePath + "Setting.xml";


                }
                return settingsFilePath;
            }
        }
        #endregion
    }
}
