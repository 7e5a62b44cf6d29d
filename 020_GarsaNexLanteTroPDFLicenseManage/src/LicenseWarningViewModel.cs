/*
 * Backs the wizard page that runs the license check and shows its outcome. IsValid asks the
 * License's manager to verify the license, records the result in License.IsLicense and publishes
 * the resulting text through WarrningMessage. The flag it returns is that IsLicense value.
 */
using System;
using System.Linq.Expressions;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     ViewModel class for selecting license
    /// </summary>
    public class LicenseWarningViewModel : ActivationWizardViewModelBase
    {
        #region variables

        /// <summary>
        /// Backing field for WarrningMessage; it stays null until IsValid runs a check.
        /// </summary>
        private string _warningMessage;

        #endregion

        #region Methods

        public LicenseWarningViewModel(License license)
            : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseWarningViewModel",
                "LicenseWarningViewModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseWarningViewModel",
                "LicenseWarningViewModel", "Finish");
        }

        #endregion

        #region Overridden methods

        public override string DisplayName
        {
            get { return UI.License; }
        }

        /// <summary>
        ///     Get or set warning message
        /// </summary>
        public string WarrningMessage
        {
            get { return _warningMessage; }
            set
            {
                _warningMessage = value;
                RaisePropertyChanged(() => WarrningMessage);
            }
        }

        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseWarningViewModel", "IsValid", "Begin");
            // The check is skipped when no manager is attached or the license is already accepted.
            // In that case IsLicense is returned unchanged, so an accepted license passes without
            // a new check.
            if (License.LicenseManager != null && !License.IsLicense)
            {
                string message;

                if (License.LicenseManager.CheckNewLicense(License, out message))
                {
                    License.IsLicense = true;

                    // On success the success text comes first, and any extra text from the check
                    // follows on a new line. For example, a returned note N gives the success
                    // text, a newline, then N.
                    if (String.IsNullOrWhiteSpace(message))
                        message = Messages.ACTIVATION_SUCCESSFULLY_COMPLETED;
                    else
                        message = string.Format("{0}{1}{2}",
                            Messages.ACTIVATION_SUCCESSFULLY_COMPLETED,
                            Environment.NewLine,
                            message);
                }
                else
                {
                    License.IsLicense = false;
                    WarrningMessage = message;
                }

                WarrningMessage = message;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseWarningViewModel", "IsValid", "Finish");
            return License.IsLicense;
        }

        #endregion
    }
}
