/*
 * Backs the product key page and keeps the License's key and SystemInformation in step. Assigning
 * ProductKey accepts only a key whose length equals LicenseManager.KEY_SIZE. An accepted key is
 * stored on the License, and SystemInformation is rebuilt from an optional old key, the new key
 * and the processor, disk and MAC identifiers. A key of the wrong length only sets ErrorMessage.
 * IsValid repeats the rebuild when needed and passes only a key of the required length.
 */
using System.Linq.Expressions;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     ViewModel class for Product Key view.
    /// </summary>
    public class ProductKeyViewModel : ActivationWizardViewModelBase
    {
        #region Methods

        public ProductKeyViewModel(License license)
            : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ProductKeyViewModel", "ProductKeyViewModel",
                "Begin");

            // A preloaded key of the wrong length shows the length error at once. An empty key, or
            // one of the right length, instead clears the License's activation key.
            if (!string.IsNullOrEmpty(ProductKey) && ProductKey.Length != LicenseManager.KEY_SIZE)
            {
                ErrorMessage = string.Format(Messages.INVALID_KEY, LicenseManager.KEY_SIZE);
                RaisePropertyChanged(() => ErrorMessage);
            }
            else
            {
                License.ActivationKey = string.Empty;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ProductKeyViewModel", "ProductKeyViewModel",
                "Finish");
        }

        #endregion

        #region Overridden methods

        public override string DisplayName
        {
            get { return UI.SetProductKey; }
        }

        /// <summary>
        ///     Set/get user entered productkey
        /// </summary>
        public string ProductKey
        {
            get { return License.ProductKey; }
            set
            {
                if (value.Length == LicenseManager.KEY_SIZE)
                {
                    ErrorMessage = null;
                    License.ProductKey = value;

                    // The rebuild runs only when SystemInformation is blank or does not begin with
                    // the new key. The key is stored first because both this test and the rebuilt
                    // text read License.ProductKey.
                    if (string.IsNullOrWhiteSpace(License.SystemInformation) || !License.SystemInformation.StartsWith(License.ProductKey))
                    {
                        // The old key is kept, trimmed, only when its trimmed length is exactly
                        // 10; anything else becomes empty and adds nothing.
                        License.OldProductKey = !string.IsNullOrWhiteSpace(License.OldProductKey) && License.OldProductKey.Trim().Length == 10 ? License.OldProductKey.Trim() : string.Empty;
                        // When the manager reports isTrail as true, the old key is left out, so
                        // the text is just the key followed by the hardware identifiers.
                        License.SystemInformation = ((License.LicenseManager != null && License.LicenseManager.isTrail.HasValue && License.LicenseManager.isTrail.Value)
                            ? string.Empty
                            : License.OldProductKey) +
                                                     License.ProductKey + Utilities.ProcessorId + Utilities.DiskId +
                                                     Utilities.Mac;
                    }
                    RaisePropertyChanged(() => ProductKey);
                }
                else
                {
                    ErrorMessage = string.Format(Messages.INVALID_KEY, LicenseManager.KEY_SIZE);
                }

                RaisePropertyChanged(() => ErrorMessage);
                // This runs for both outcomes, so the License re-announces IsValid after every
                // edit.
                License.LicensedPropertyChanged("IsValid");
            }
        }

        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ProductKeyViewModel", "IsValid", "Begin");
            // This is the same rebuild as in the setter but without the isTrail check, so a
            // qualifying old key is always included.
            if (string.IsNullOrWhiteSpace(License.SystemInformation) || (!string.IsNullOrWhiteSpace(License.ProductKey)  && !License.SystemInformation.StartsWith(License.ProductKey)))
            { 
                License.OldProductKey = !string.IsNullOrWhiteSpace(License.OldProductKey) && License.OldProductKey.Trim().Length == 10 ? License.OldProductKey.Trim() : string.Empty;
                License.SystemInformation = License.OldProductKey + License.ProductKey + Utilities.ProcessorId + Utilities.DiskId + Utilities.Mac;
            }

            // The check passes only for a non-blank key whose length is exactly KEY_SIZE.
            bool isValid = !string.IsNullOrWhiteSpace(ProductKey) && ProductKey.Length == LicenseManager.KEY_SIZE;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ProductKeyViewModel", "IsValid", "Finish");
            return isValid;
        }

        #endregion
    }
}
