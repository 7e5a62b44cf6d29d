/*
 * Backs the licensing-model selection page with two flags, one for single-key and one for
 * concurrent licensing, that mirror the shared License object's model. The constructor seeds the
 * flags from the License. Each setter writes the chosen model back to the License and raises an
 * IsValid change on it. This page never blocks progress, because its own validity check always
 * passes.
 */
using System.Linq.Expressions;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     ViewModel class for License Model view.
    /// </summary>
    public class LicenseModelViewModel : ActivationWizardViewModelBase
    {
        #region variables

        /// <summary>
        /// Both flags start false, and the constructor sets exactly one of them to true.
        /// </summary>
        private bool _isConcurrentModel;
        private bool _isSingleKey;

        #endregion

        #region Methods

        public LicenseModelViewModel(License license)
            : base(license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelViewModel",
                "LicenseModelViewModel", "Begin");
            // Any model other than Single turns on the concurrent flag.
            if (License.LicenseModel == LicenseModel.Single)
            {
                _isSingleKey = true;
            }
            else
            {
                _isConcurrentModel = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelViewModel",
                "LicenseModelViewModel", "Finish");
        }

        #endregion

        #region Overridden methods

        public override string DisplayName
        {
            get { return UI.SelectLicensingModel; }
        }

        /// <summary>
        ///     Get or set concurrent model status.
        /// </summary>
        public bool IsConcurrentModel
        {
            get { return _isConcurrentModel; }
            set
            {
                _isConcurrentModel = value;

                // Only a true assignment changes the License. Setting false just stores the flag
                // and notifies, leaving the License model as it was.
                if (_isConcurrentModel)
                {
                    License.LicenseModel = LicenseModel.Concurrent;
                    // The change is raised on the License by name, so listeners on the License see
                    // an IsValid change after the model switch.
                    License.LicensedPropertyChanged("IsValid");
                }

                RaisePropertyChanged(() => IsConcurrentModel);
            }
        }

        /// <summary>
        ///     Get or set single key status.
        /// </summary>
        public bool IsSingleKey
        {
            get { return _isSingleKey; }
            set
            {
                _isSingleKey = value;
                if (_isSingleKey)
                {
                    License.LicenseModel = LicenseModel.Single;
                    License.LicensedPropertyChanged("IsValid");
                }

                RaisePropertyChanged(() => IsSingleKey);
            }
        }

        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelViewModel", "IsValid", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelViewModel", "IsValid", "Finish");
            // Either model is acceptable, so this step always reports valid.
            return true;
        }

        #endregion
    }
}
