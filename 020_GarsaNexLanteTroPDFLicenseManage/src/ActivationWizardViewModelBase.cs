using Microsoft.Practices.Prism.ViewModel;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of activation wizard view model base
    /// </summary>
    public abstract class ActivationWizardViewModelBase : NotificationObject
    {
        /// <summary>
        /// License Fields
        /// </summary>
        private readonly License _license;
        /// <summary>
        /// Only the wizard's CurrentPage setter changes this, and it keeps a single page marked
        /// current.
        /// </summary>
        private bool _isCurrentPage;


        /// <summary>
        ///Get the Display Name.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Validate the Data.
        /// </summary>
        /// <returns></returns>
        internal abstract bool IsValid ();
        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.ActivationWizardViewModelBase"/>.
        /// </summary>        
        /// <param name="license"></param>        
        protected ActivationWizardViewModelBase(License license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModelBase", "ActivationWizardViewModelBase", "Begin");
            // One license instance is shared by the wizard and every page, so a change made
            // through one is seen by all.
            _license = license;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModelBase", "ActivationWizardViewModelBase", "Finish");
        }

        /// <summary>
        /// Gets the license.
        /// </summary>
        public License License
        {
            get { return _license; }
        }

        public bool IsCurrentPage
        {
            get { return _isCurrentPage; }
            set 
            {
                // An equal value is ignored, so no notification fires.
                if (value == _isCurrentPage) return;

                _isCurrentPage = value;

                RaisePropertyChanged(() => IsCurrentPage);
            }
        

        }

        /// <summary>
        /// This is a plain auto-property that raises nothing itself. Callers raise ErrorMessage
        /// explicitly after assigning it.
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }
    }
}
