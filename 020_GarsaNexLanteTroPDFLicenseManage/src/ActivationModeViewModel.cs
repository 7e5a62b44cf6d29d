/*
 * Wizard page where the user chooses between internet and email activation, storing the choice on
 * the shared License. The two License flags are kept opposite: each setter writes its own flag and
 * sets the other to the negation. It then raises "IsValid" on the License. The wizard listens for
 * that name and rebuilds the pages that follow this one. The page never blocks navigation.
 */
using GarsaNex.LanteTro.PDF.SataLiteResources;

/// <summary>
/// Namespace of License manager.
/// </summary>
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of Activation Mode View Model.
    /// </summary>
    public class ActivationModeViewModel : ActivationWizardViewModelBase
    {
        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.ActivationModeViewModel"/>.
        /// </summary>        
        /// <param name="license"></param>        
        public ActivationModeViewModel(License license)
            : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeViewModel", "ActivationModeViewModel", "Begin");
            // Each new instance resets the choice to internet activation; only the internet flag
            // is written here, and the email flag is left as it was.
            this.License.ActivateByInternet = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeViewModel", "ActivationModeViewModel", "Finish");            
        }

        /// <summary>
        ///Get the Display Name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return SataLiteResources.UI.GetActivationKey;                
            }
        }        

        /// <summary>
        /// Gets or sets the Active mode.
        /// </summary>
        public bool IsInternetActivation
        {
            get 
            {
                return this.License.ActivateByInternet;                
            }
            set
            {
                this.License.ActivateByInternet = value;
                // Keeps the two flags opposite, so choosing internet always turns email off.
                this.License.ActivateByEmail = !this.License.ActivateByInternet;
                // The wizard reshapes its pages only when the License raises "IsValid"; changing
                // the flag alone would leave the email page missing or stale.
                this.License.LicensedPropertyChanged("IsValid");                
                RaisePropertyChanged(() => IsInternetActivation);
            }
        }        

        /// <summary>
        /// Mirror of IsInternetActivation with the roles swapped: setting it writes the email flag
        /// and sets the internet flag to its negation.
        /// </summary>
        public bool IsEmailActivation
        {
            get
            {
                return this.License.ActivateByEmail;
            }
            set
            {
                this.License.ActivateByEmail = value;
                this.License.ActivateByInternet = !this.License.ActivateByEmail;
                this.License.LicensedPropertyChanged("IsValid");
                RaisePropertyChanged(() => IsEmailActivation);
            }
        }        
       
        #region "Methods"
        /// <summary>
        /// Validate the Data.
        /// </summary>
        /// <returns></returns>
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeViewModel", "IsValid", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeViewModel", "IsValid", "Finish");
            // Either choice lets the user continue, so this page is always valid.
            return true;
        }
               
        #endregion
    }
}
