/*
 * Wizard page for a concurrent setup that collects product key, server address and port number.
 * Each value is written through to the shared License only when it passes its check. An invalid
 * entry leaves the License value unchanged and sets ErrorMessage instead. Every setter ends by
 * raising "IsValid" on the License so the wizard re-evaluates navigation. The page is valid when
 * all three values are present and the key is exactly LicenseManager.KEY_SIZE characters.
 */
using GarsaNex.LanteTro.PDF.SataLiteResources;
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of Concurrent model view.
    /// </summary>
    public class ConcurrentModelViewModel : ActivationWizardViewModelBase
    {
        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.ConcurrentModelViewModel"/>.
        /// </summary>        
        /// <param name="license"></param>        
        public ConcurrentModelViewModel(License license) : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelViewModel", "ConcurrentModelViewModel", "Begin");
            
            // A stored key of the wrong length is flagged when the page is built. Otherwise,
            // including when no key is set, any stored activation key is cleared.
            if (!string.IsNullOrEmpty(ProductKey) && !(ProductKey.Length == LicenseManager.KEY_SIZE))
            {
                ErrorMessage = string.Format(SataLiteResources.Messages.INVALID_KEY, LicenseManager.KEY_SIZE);
                RaisePropertyChanged(() => ErrorMessage);
            }
            else 
            {
                this.License.ActivationKey = string.Empty;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelViewModel", "ConcurrentModelViewModel", "Finish");
        }

        /// <summary>
        ///Get the Display Name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SataLiteResources.UI.PortServerNum;                 
            }
        }

        /// <summary>
        /// Gets or sets the product key.
        /// </summary>
        public string ProductKey
        {
            get
            {
                return this.License.ProductKey;
            } 

            set
            {
                // Length is the only check here, and a null value throws when Length is read.
                if (value.Length == LicenseManager.KEY_SIZE)
                {
                    ErrorMessage = null;                    
                    this.License.ProductKey = value;
                    RaisePropertyChanged(() => ProductKey);
                }
                else
                {
                    // The rejected value is not stored, so ProductKey keeps returning the previous
                    // key while the error is shown.
                    ErrorMessage = string.Format(SataLiteResources.Messages.INVALID_KEY
                            , LicenseManager.KEY_SIZE);
                }
                // Raised on both branches so the view either clears or shows the message.
                RaisePropertyChanged(() => ErrorMessage);
                this.License.LicensedPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        public string PortNumber
        {
            get
            {
                return this.License.PortNumber;
            }

            set
            {
                int portNumber;
                // The text must parse as an int, e.g. "8080" passes while "80a" or blank fails; no
                // range is checked, so "-1" is accepted and stored as typed.
                if (!string.IsNullOrWhiteSpace(value) && int.TryParse(value, out portNumber))
                {
                    ErrorMessage = null;
                    this.License.PortNumber = value;
                    RaisePropertyChanged(() => PortNumber);
                }
                else
                {
                    ErrorMessage = SataLiteResources.Messages.ERROR_PROT_NUMBER;
                }
                RaisePropertyChanged(() => ErrorMessage);
                this.License.LicensedPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Gets or sets the server address.
        /// </summary>
        public string ServerAddress
        {
            get
            {
                return this.License.ServerAddress;
            }

            set
            {
                // Any non-blank text is accepted; the address format is not checked.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    ErrorMessage = null;
                    this.License.ServerAddress = value;
                    RaisePropertyChanged(() => ServerAddress);
                }
                else
                {
                    ErrorMessage = SataLiteResources.Messages.ERROR_SERVER_ADDRESS;
                }
                RaisePropertyChanged(() => ErrorMessage);
                this.License.LicensedPropertyChanged("IsValid");
            }
        }


        #region "Methods"

        /// <summary>
        /// Method to Check if it is valid or not.
        /// </summary>
        /// <returns></returns>
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelViewModel", "IsValid", "Begin");
            // PortNumber and ServerAddress only need to be non-empty here, since parsing is done
            // in their setters; the key must be non-blank and exactly KEY_SIZE long.
            var returnData = (!string.IsNullOrEmpty(PortNumber) && !string.IsNullOrEmpty(ServerAddress) && !string.IsNullOrWhiteSpace(ProductKey) && ProductKey.Length == LicenseManager.KEY_SIZE);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelViewModel", "IsValid", "Finish");
            return returnData;
        }
         
        #endregion

    }
}
