using GarsaNex.LanteTro.PDF.SataLiteResources;
using Microsoft.Practices.Prism.ViewModel;
/// <summary>
/// Namespace of License manager.
/// </summary>
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of License.
    /// </summary>
    public class License : NotificationObject
    {

        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.License"/>.
        /// </summary>        
        /// <param name="manager"></param>        
        public License(LicenseManager manager)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "License", "License", "Begin");                        
            // Only the constructor sets LicenseManager, so it cannot change for this license.
            this.LicenseManager = manager;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "License", "License", "Finish");
        }

        /// <summary>
        /// Gets the license manager.
        /// </summary>
        public LicenseManager LicenseManager { get; private set; }

        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        /// <value>
        /// The name of the client.
        /// </value>
        public string ClientName { get; set; }

        /// <summary>
        /// Gets/Sets the Port Number.
        /// </summary>
        public string PortNumber { get; set; }

        /// <summary>
        /// Gets/Sets the Server Address.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Gets or sets the Old Product key.
        /// </summary>
        public string OldProductKey { get; set; }

        /// <summary>
        /// Gets or sets the Product key.
        /// </summary>
        public string ProductKey { get; set; }

        /// <summary>
        /// Gets or sets the System Information.
        /// </summary>
        public string SystemInformation { get; set; }

        /// <summary>
        /// Gets or sets the Activation key.
        /// </summary>
        public string ActivationKey { get; set; }

        /// <summary>
        /// Gets or sets the Update URL.
        /// </summary>
        public string UpdateURL { get; set; }

        /// <summary>
        /// Lisence Model.
        /// </summary>
        public LicenseModel LicenseModel { get; set; }

        /// <summary>
        /// Gets or sets the Activate by Internet boolean value.
        /// </summary>
        public bool ActivateByInternet { get; set; }

        /// <summary>
        /// Gets or sets the Activate by Email boolean value.
        /// </summary>
        public bool ActivateByEmail { get; set; }

        /// <summary>
        /// Gets or sets the IsLicense value.
        /// </summary>
        public bool IsLicense { get; set; }

        /// <summary>
        /// Gets or sets the IsSecurity value.
        /// </summary>
        public bool IsSecurity { get; set; }


        /// <summary>
        /// Raises the Event when Licence key validation changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void LicensedPropertyChanged(string propertyName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "License", "LicensedPropertyChanged", "Begin");            
            // Pages use this to signal the wizard. Raising "IsValid" makes it rebuild its pages
            // and refresh Next and Back. No property of that name exists here, and the other
            // properties are plain auto-properties that notify nobody.
            RaisePropertyChanged(propertyName);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "License", "LicensedPropertyChanged", "Finish");
        }


        
    }
}
