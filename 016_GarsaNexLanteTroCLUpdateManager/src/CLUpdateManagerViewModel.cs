using System;
using System.Linq;
using System.Timers;
using System.Windows.Threading;
using GarsaNex.LanteTro.PDF.LicenseManager;
using GarsaNex.LanteTro.CLUpdateManager.Properties;

using System.IO;
using System.Threading;

using Microsoft.Win32;
using System.Windows;
using Microsoft.Practices.Prism.Commands;

using Microsoft.Practices.Prism.ViewModel;
using LoggerLibrary;

namespace GarsaNex.LanteTro.CLUpdateManager
{
    /// <summary>
    /// View model behind the update manager window. It reads install state from the registry and
    /// the per-product Setting.xml files, checks the PDF licence, and runs each product's download
    /// on its own background thread. The thread's outcome is shown through the Is*Completed,
    /// Is*Failed and *ErrorMessage properties.
    /// </summary>
    public class CLUpdateManagerViewModel : NotificationObject, IDisposable
    {
        
        #region Member Variables


        private string pdfVersion;

        private string validatorVersion;

        private bool closeMessageVisability;

        private bool automaticUpdatesPDF;
        private bool automaticUpdatesValidator;
        private string pdfProgressText;
        private string validatorProgressText;
        private string pdfErrorMessage;
        private string validatorErrorMessage;
        private bool isPDFCompleted;
        private bool isValidatorCompleted;
        private bool isPDFFailed;
        private bool isValidatorFailed;
        private bool isDownloadingValidator;
        private bool isCloseBtnEnabled;
        private Thread PDFThread;
        private Thread ValidatorThread;
        private int _PDFPercentage;
        private int _ValidatorPercentage;
        #endregion



        #region Property
        /// <summary>
        /// Gets or sets the PDF license manager.
        /// </summary>
        /// <value>The PDF license manager.</value>
        private LicenseManager PDFLicenseManager
        {
            get;
            set;
        }
        /// <summary>
        /// Gets a value indicating whether this instance is32 process.
        /// </summary>
        /// <value><c>true</c> if this instance is32 process; otherwise, <c>false</c>.</value>
        public bool Is32Process
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is PDF installed.
        /// </summary>
        /// <value><c>true</c> if this instance is PDF installed; otherwise, <c>false</c>.</value>
        public bool IsPDFInstalled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is validator installed.
        /// </summary>
        /// <value><c>true</c> if this instance is validator installed; otherwise, <c>false</c>.</value>
        public bool IsValidatorInstalled { get; set; }
        /// <summary>
        /// Prperty to enable or disable the visibility of the PDF update section
        /// in the update manager.
        /// TRUE : Enable
        /// FALSE: Disable
        /// </summary>
        public bool PDFVisability { get; set; }
        /// <summary>
        /// Prperty to enable or disable the visibility of the Validator update section
        /// in the update manager.
        /// TRUE : Enable
        /// FALSE: Disable
        /// </summary>
        public bool ValidatorVisability { get; set; }
        /// <summary>
        /// Prperty to eenable or disable the visibility of the  both PDF and Validator update section
        /// in the update manager.
        /// TRUE : Enable
        /// FALSE: Disable
        /// </summary>
        public bool PDFValidatorVisability { get; set; }

        public string PDFVersion
        {
            get { return pdfVersion; }
            set
            {
                pdfVersion = value;
                this.RaisePropertyChanged(() => PDFVersion);
            }
        }

        /// <summary>
        /// Sets and gets the ValidatorVersion.
        /// </summary>
        /// <returns>ValidatorVersion</returns>
        public string ValidatorVersion
        {
            get { return validatorVersion; }
            set
            {
                validatorVersion = value;
                this.RaisePropertyChanged(() => ValidatorVersion); 
            }
        }

        /// <summary>
        /// Sets and gets the CloseMessageVisability
        /// </summary>
        /// <returns>CloseMessageVisability</returns>
        public bool CloseMessageVisability
        {
            get { return closeMessageVisability; }
            set
            {
                closeMessageVisability = value;
                this.RaisePropertyChanged(() => CloseMessageVisability);
            }
        }
        #region Available
        /// <summary>
        /// Gets or sets a value indicating whether [Is pdf latest version].
        /// </summary>
        /// <value><c>true</c> if [is pdf latest version]; otherwise, <c>false</c>.</value>
        public bool IsPDFLatestVersion { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [Is validator latest version].
        /// </summary>
        /// <value><c>true</c> if [is validator latest version]; otherwise, <c>false</c>.</value>
        public bool IsValidatorLatestVersion { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [Is pdf checker failed ].
        /// </summary>
        /// <value><c>true</c> if [is pdf checker failed]; otherwise, <c>false</c>.</value>
        public bool IsPDFCheckerFailed { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [Is validator checker failed].
        /// </summary>
        /// <value><c>true</c> if [is validator checker failed]; otherwise, <c>false</c>.</value>
        public bool IsValidatorCheckerFailed { get; set; }
        #endregion


        /// <summary>
        /// Sets and gets the AutomaticUpdatesPDF
        /// </summary>
        /// <returns>AutomaticUpdatesPDF</returns>
        public bool AutomaticUpdatesPDF
        {
            get { return automaticUpdatesPDF; }
            set
            {
                automaticUpdatesPDF = value;
                // The new value is kept in the field even when no setting file was loaded. It is
                // only written back to Setting.xml, and only announced to the view, when the file
                // exists.
                if (pdfSettingFile != null)
                {
                    pdfSettingFile.SeAutomaticUpdate(value.ToString());
                    this.RaisePropertyChanged(() => AutomaticUpdatesPDF);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AutomaticUpdatesValidator
        /// </summary>
        /// <returns>AutomaticUpdatesValidator</returns>
        public bool AutomaticUpdatesValidator
        {
            get { return automaticUpdatesValidator; }
            set
            {
                automaticUpdatesValidator = value;

                // Same rule as AutomaticUpdatesPDF: without a loaded setting file the value stays
                // in memory only.
                if (validatorSettingFile != null)
                {
                    validatorSettingFile.SeAutomaticUpdate(value.ToString());
                    this.RaisePropertyChanged(() => AutomaticUpdatesValidator);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PDFProgressText
        /// </summary>
        /// <returns>PDFProgressText</returns>
        public string PDFProgressText
        {
            get { return pdfProgressText; }
            set
            {
                pdfProgressText = value;
                // Close stays disabled while either product's progress text contains "Installing",
                // so both texts are checked on every change. The value must not be null.
                if (pdfProgressText.Contains("Installing") || validatorProgressText.Contains("Installing"))
                    IsCloseBtnEnabled = false;
                else
                    IsCloseBtnEnabled = true;
                this.RaisePropertyChanged(() => PDFProgressText);
            }
        }

        /// <summary>
        /// Sets and gets the ValidatorProgressText
        /// </summary>
        /// <returns>ValidatorProgressText</returns>
        public string ValidatorProgressText
        {
            get { return validatorProgressText; }
            set
            {
                validatorProgressText = value;
                // Same rule as PDFProgressText: either product still installing keeps Close
                // disabled.
                if (pdfProgressText.Contains("Installing") || validatorProgressText.Contains("Installing"))
                    IsCloseBtnEnabled = false;
                else
                    IsCloseBtnEnabled = true;
                this.RaisePropertyChanged(() => ValidatorProgressText);
            }
        }

        /// <summary>
        /// Sets and gets the PDFErrorMessage
        /// </summary>
        /// <returns>PDFErrorMessage</returns>
        public string PDFErrorMessage
        {
            get { return pdfErrorMessage; }
            set
            {
                pdfErrorMessage = value;
                this.RaisePropertyChanged(() => PDFErrorMessage);
            }
        }

        /// <summary>
        /// Sets and gets the ValidatorErrorMessage
        /// </summary>
        /// <returns>ValidatorErrorMessage</returns>
        public string ValidatorErrorMessage
        {
            get { return validatorErrorMessage; }
            set
            {
                validatorErrorMessage = value;
                this.RaisePropertyChanged(() => ValidatorErrorMessage);
            }
        }

        /// <summary>
        /// Sets and gets the IsPDFCompleted
        /// </summary>
        /// <returns>IsPDFCompleted</returns>
        public bool IsPDFCompleted
        {
            get { return isPDFCompleted; }
            set
            {
                isPDFCompleted = value;
                this.RaisePropertyChanged(() => IsPDFCompleted);
            }
        }

        /// <summary>
        /// Sets and gets the IsValidatorCompleted
        /// </summary>
        /// <returns>IsValidatorCompleted</returns>
        public bool IsValidatorCompleted
        {
            get { return isValidatorCompleted; }
            set
            {
                isValidatorCompleted = value;
                this.RaisePropertyChanged(() => IsValidatorCompleted);
            }
        }

        /// <summary>
        /// Sets and gets the IsPDFFailed
        /// </summary>
        /// <returns>IsPDFFailed</returns>
        public bool IsPDFFailed
        {
            get { return isPDFFailed; }
            set
            {
                isPDFFailed = value;
                this.RaisePropertyChanged(() => IsPDFFailed);
            }
        }

        /// <summary>
        /// Sets and gets the IsValidatorFailed
        /// </summary>
        /// <returns>IsValidatorFailed</returns>
        public bool IsValidatorFailed
        {
            get { return isValidatorFailed; }
            set
            {
                isValidatorFailed = value;
                this.RaisePropertyChanged(() => IsValidatorFailed);
            }
        }

        /// <summary>
        /// Backing store for IsDownloadingPDF. Setting it directly raises no change notification.
        /// </summary>
        private bool isDownloadingPDF
        {
            get; set;
        }

        /// <summary>
        /// Sets and gets the isDownloadingPDF
        /// </summary>
        /// <returns>isDownloadingPDF</returns>
        public bool IsDownloadingPDF
        {
            get {
                return isDownloadingPDF;
            }
            set
            {
                isDownloadingPDF = value;
                this.RaisePropertyChanged(() => IsDownloadingPDF);
            }
        }

        /// <summary>
        /// Sets and gets the IsDownloadingValidator
        /// </summary>
        /// <returns>IsDownloadingValidator</returns>
        public bool IsDownloadingValidator
        {
            get { return isDownloadingValidator; }
            set
            {
                isDownloadingValidator = value;
                this.RaisePropertyChanged(() => IsDownloadingValidator);
            }
        }

        /// <summary>
        /// Sets and gets the IsCloseBtnEnabled
        /// </summary>
        /// <returns>IsCloseBtnEnabled</returns>
        public bool IsCloseBtnEnabled
        {
            get { return isCloseBtnEnabled; }
            set
            {
                isCloseBtnEnabled = value;
                this.RaisePropertyChanged(() => IsCloseBtnEnabled);
            }
        }

        /// <summary>
        /// 13 or 12 depending on which registry key was found, and 0 when the PDF is not installed.
        /// It selects the settings folder.
        /// </summary>
        public int PDFBuildNo { get; set; }
        #endregion


        XmlSettingDocument pdfSettingFile = null;
        XmlSettingDocument validatorSettingFile = null;
        /// <summary>
        /// Set when the PDF licence check fails, cleared when a download starts. While it is set,
        /// each check builds a new LicenseManager.
        /// </summary>
        bool isExpired = false;

        #region Constructor

        public CLUpdateManagerViewModel(string pdfError, string validatorError, bool pdfLatestVersion, bool validatorLatestVersion,bool is32Process)
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CLUpdateManagerViewModel", "Begin");       
            PDFLicenseManager = new LicenseManager("LanteTroPDF", "40023");
            Is32Process = is32Process;
            IsCloseBtnEnabled = true;
            // Both progress fields must be non-null before either progress setter runs, because
            // each setter calls Contains on both fields. They are set here, before
            // GetCheckAutomaticUpdates and the commands can touch them.
            pdfProgressText = string.Empty;
            validatorProgressText = string.Empty;
            GetCheckAutomaticUpdates();

            // Initialize Register Commands
            UpdatePDFCommand = new DelegateCommand(UpdatePDF, CanUpdatePDF);
            UpdateValidatorCommand = new DelegateCommand(UpdateValidator, CanUpdateValidator);
            IsValidatorCompleted = false;
            IsDownloadingValidator = false;
            IsValidatorFailed = false;
            IsPDFCompleted = false;
            IsDownloadingPDF = false;
            IsPDFFailed = false;

            // The latest-version flags are set first, so that a checker error below can override
            // them back to false. These are plain auto-properties, so each change is raised by
            // hand.
            if (pdfLatestVersion)
            {
                IsPDFLatestVersion = pdfLatestVersion;
                this.RaisePropertyChanged(() => IsPDFLatestVersion);
            }
            if (validatorLatestVersion)
            {
                IsValidatorLatestVersion = validatorLatestVersion;
                this.RaisePropertyChanged(() => IsValidatorLatestVersion);

            }
            // A non-blank checker error wins over pdfLatestVersion: the section shows the error
            // and the checker-failed state instead.
            if (!string.IsNullOrWhiteSpace(pdfError))
            {
                IsPDFLatestVersion = false;
                this.RaisePropertyChanged(() => IsPDFLatestVersion);
                PDFErrorMessage = pdfError;
                IsPDFCheckerFailed = true;
                this.RaisePropertyChanged(() => IsPDFCheckerFailed);
            }

            if (!string.IsNullOrWhiteSpace(validatorError))
            {
                IsValidatorLatestVersion = false;
                this.RaisePropertyChanged(() => IsValidatorLatestVersion);
                ValidatorErrorMessage = validatorError;
                IsValidatorCheckerFailed = true;
                this.RaisePropertyChanged(() => IsValidatorCheckerFailed);
            }
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CLUpdateManagerViewModel", "Finish");
        }

        #endregion

        #region Check automatic update

        /// <summary>
        /// Visible the pdf validator update.
        /// </summary>
        private void GetCheckAutomaticUpdates()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "GetCheckAutomaticUpdates", "Begin");
            // With RegistryView.Default the view follows the process bitness, so a 32-bit process
            // reads the 32-bit view of HKLM.
            RegistryKey Reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            RegistryKey RegKeyV = Reg.OpenSubKey(@"SOFTWARE\GarsaNex\LanteTro PDF Validator\");
            string pdfRegistryKey = @"SOFTWARE\GarsaNex\LanteTro PDF\";
            RegistryKey RegKeyPDF = Reg.OpenSubKey(pdfRegistryKey);

            // Installation is detected by a ConfigurationPath value, not by the key alone. The
            // LanteTro PDF key records build 13. Only when it is absent is the GlobalAccess key
            // tried, which records build 12. If neither is found, PDFBuildNo stays 0 and the PDF
            // counts as not installed.
            if (RegKeyPDF != null && RegKeyPDF.GetValue("ConfigurationPath") != null)
            {
                PDFBuildNo = 13;
                IsPDFInstalled = true;
            }
            else
            {
                pdfRegistryKey = @"SOFTWARE\GarsaNex\LanteTro GlobalAccess\";
                RegKeyPDF = Reg.OpenSubKey(pdfRegistryKey);
                if (RegKeyPDF != null && RegKeyPDF.GetValue("ConfigurationPath") != null)
                {
                    PDFBuildNo = 12;
                    IsPDFInstalled = true;
                }
            }
            if (RegKeyV != null && RegKeyV.GetValue("ConfigurationPath") != null)
                IsValidatorInstalled = true;


            // Exactly one section is shown. The combined one is used when both products are
            // installed, otherwise the section of the single installed product. When nothing is
            // installed, all three flags stay false.
            PDFValidatorVisability = IsPDFInstalled && IsValidatorInstalled;
            this.RaisePropertyChanged(() => PDFValidatorVisability);

            if (!PDFValidatorVisability)
            {
                if (IsPDFInstalled)
                {
                    PDFVisability = true;

                    this.RaisePropertyChanged(() => PDFVisability);
                }
                else if (IsValidatorInstalled)
                {
                    ValidatorVisability = true;
                    this.RaisePropertyChanged(() => ValidatorVisability);
                }
            }

            string configPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Guarantees one separator before the product folder, e.g. "C:\ProgramData" becomes
            // "C:\ProgramData\GarsaNex\LanteTro PDF\Setting.xml".
            if (!configPath.EndsWith(@"\"))
                configPath += @"\";


            if (IsPDFInstalled)
            {
                string configpatf = string.Empty;
                // Build 13 and later keep settings under the LanteTro PDF folder; build 12 keeps
                // them under GlobalAccess. This matches the registry key that set PDFBuildNo.
                if (PDFBuildNo >= 13)
                    configpatf = configPath + @"GarsaNex\LanteTro PDF\";
                else
                    configpatf = configPath + @"GarsaNex\LanteTro GlobalAccess\";
                configpatf += @"Setting.xml";
                if (!string.IsNullOrWhiteSpace(configpatf) && File.Exists(configpatf))
                {
                    pdfSettingFile = new XmlSettingDocument("LanteTroPDF",configpatf);
                    string strAutomatic = string.Empty;
                    pdfSettingFile.GetAutomaticUpdate(out strAutomatic);

                    // TryParse writes straight into the backing field, so the setter does not
                    // write the value back to the file it was just read from. An unparsable or
                    // empty value yields false. Because the setter is bypassed, the change is
                    // raised by hand.
                    bool.TryParse(strAutomatic, out automaticUpdatesPDF);
                    this.RaisePropertyChanged(() => AutomaticUpdatesPDF);
                    PDFVersion = pdfSettingFile.GetCurrentVersion();
                }
                else
                {
                    // With no Setting.xml, pdfSettingFile is still null, so this assignment raises
                    // no change notification. The version shows as "0.0".
                    AutomaticUpdatesPDF = false;
                    PDFVersion = "0.0";
                }
            }

            if (IsValidatorInstalled)
            {
                string configpatf = configPath + @"GarsaNex\LanteTro PDF Validator\";
                configpatf += @"Setting.xml";
                if (!string.IsNullOrWhiteSpace(configpatf) && File.Exists(configpatf))
                {
                    validatorSettingFile = new XmlSettingDocument("LanteTroPDF",configpatf);
                    string strAutomatic = string.Empty;
                    validatorSettingFile.GetAutomaticUpdate(out strAutomatic);
                    // Same as the PDF branch: the field is filled directly so the file is not
                    // rewritten, and bad text reads as false.
                    bool.TryParse(strAutomatic, out automaticUpdatesValidator);
                    this.RaisePropertyChanged(() => AutomaticUpdatesValidator);
                    ValidatorVersion = validatorSettingFile.GetCurrentVersion();
                }
                else
                {
                    // As for the PDF: no setting file means no notification for this flag, and the
                    // version shows as "0.0".
                    AutomaticUpdatesValidator = false;
                    ValidatorVersion = "0.0";
                }
            }
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "GetCheckAutomaticUpdates", "Finish");
        }

        #endregion

        #region Download PDF Update

        /// <summary>
        /// Gets the update PDF command.
        /// </summary>
        /// <value>The update PDF command.</value>
        public DelegateCommand UpdatePDFCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Verifies whether this instance can update PDF.
        /// </summary>
        /// <returns></returns>
        private bool CanUpdatePDF()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CanUpdatePDF", "Begin");
            // After a licence check has failed once, a fresh LicenseManager is built, so a licence
            // renewed since then is seen.
            if (isExpired)
                PDFLicenseManager = new LicenseManager("LanteTroPDF", "40023");
            // A single licence counts only if NewLicense(false) also succeeds. A trial passes. A
            // non-trial single licence disables the command and shows the maintenance message with
            // the version offered by the server.
            if (PDFLicenseManager.IsLicense || (PDFLicenseManager.IsSingleLinces && PDFLicenseManager.NewLicense(false)))
            {
                if (PDFLicenseManager.IsSingleLinces)
                {
                    if (PDFLicenseManager.isTrail == true)
                    {
                            return true;
                        
                    }
                    else
                    {
                        string errorMessage = string.Empty;

                        // This builds an UpdateManager and sets the error text inside CanExecute.
                        // The side effects therefore repeat whenever the command's state is
                        // queried.
                        UpdateManager update = new UpdateManager(this, "LanteTroPDF", "40023", ref errorMessage, Is32Process);
                        PDFErrorMessage = string.Format(Properties.Resources.Maintenance_Support, update.GetAvailableVersion());
                        CancelPDFTask();
                        ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdatePDF", "Finish");
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // With no valid licence the command stays enabled; UpdatePDF then reports the
                // expired licence.
                ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CanUpdatePDF", "Finish");
                return true;
            }
        }
         
        /// <summary>
        /// Updates the PDF.
        /// </summary>
        public void UpdatePDF()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdatePDF", "Begin");
            try
            {
                bool newLincese = false;
                if (isExpired)
                    PDFLicenseManager = new LicenseManager("LanteTroPDF", "40023");
                if (PDFLicenseManager.IsLicense || (PDFLicenseManager.IsSingleLinces && PDFLicenseManager.NewLicense(false)))
                {
                    if (PDFLicenseManager.IsSingleLinces)
                    {
                        if (PDFLicenseManager.isTrail == true)
                        {
                            // A trial is accepted only while days remain. A trial at 0 days falls
                            // through to the expired-licence branch below.
                            if (PDFLicenseManager.RemainDays > 0)
                            {
                                newLincese = true;
                            }

                        }
                        else
                        {
                            string errorMessage = string.Empty;

                            UpdateManager update = new UpdateManager(this, "LanteTroPDF", "40023", ref errorMessage, Is32Process);
                            PDFErrorMessage = string.Format(Properties.Resources.Maintenance_Support, update.GetAvailableVersion());
                            CancelPDFTask();
                            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdatePDF", "Finish");
                            return;
                        }
                    }
                    else
                    {
                        // Any licence that is not a single licence is accepted without further
                        // checks.
                        newLincese = true;
                    }
                }

                // Clearing isExpired here means the next check reuses the current LicenseManager
                // instead of rebuilding it.
                if (newLincese)
                {
                    isExpired = false;
                    PDFProgressText = "Downloading...";
                    string errorMessage = string.Empty;
                    CancellationTokenSource cts = new CancellationTokenSource();
                    CancellationToken ct = cts.Token;
                    // The download runs on its own thread so the window stays responsive.
                    // errorMessage is captured by the lambda and filled by reference both by the
                    // constructor and by DownloadUpdate.
                    PDFThread = new Thread(new ThreadStart(() =>
                    {
                        IsPDFFailed = false;
                        IsPDFCompleted = false;
                        IsDownloadingPDF = true;
                        UpdateManager update = new UpdateManager(this, "LanteTroPDF", "40023", ref errorMessage, Is32Process);
                        PDFErrorMessage = errorMessage;
                        // CancelPDFTask aborts PDFThread, which is the current thread here. The
                        // rest of the lambda, including DownloadUpdate, does not run after an
                        // error.
                        if (!string.IsNullOrWhiteSpace(PDFErrorMessage))
                            CancelPDFTask();
                        update.DownloadUpdate(ref errorMessage);
                        PDFErrorMessage = errorMessage;
                        // A failure can arrive either through the ref message or through
                        // update._ErrorMessage, so both are checked.
                        if (!string.IsNullOrWhiteSpace(PDFErrorMessage) || !string.IsNullOrWhiteSpace(update._ErrorMessage))
                            CancelPDFTask();
                    }));
                    PDFThread.Start();
                }
                else
                {
                    // Marks the licence as expired so the next check builds a new LicenseManager.
                    isExpired = true;
                    PDFErrorMessage = Properties.Resources.SERVER_LICENSE_EXPIRED;
                    CancelPDFTask();
                }
            }
            catch (ThreadAbortException)
            {
                PDFThread.Join();
            }
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdatePDF", "Finish");
        }
        /// <summary>
        /// Cancels the PDF task.
        /// </summary>
        private void CancelPDFTask()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CancelPDFTask", "Begin");
            IsPDFCompleted = false;
            IsDownloadingPDF = false;
            IsPDFCheckerFailed = false;
            IsPDFLatestVersion = false;
            IsPDFFailed = true;
            if (PDFThread != null)
                PDFThread.Abort();
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CancelPDFTask", "Finish");
        }
        #endregion

        #region Validator Update

        /// <summary>
        /// Gets the update validator command.
        /// </summary>
        /// <value>The update validator command.</value>
        public DelegateCommand UpdateValidatorCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Verifies whether this instance can update validator.
        /// </summary>
        /// <returns></returns>
        private bool CanUpdateValidator()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CanUpdateValidator", "Begin");
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CanUpdateValidator", "Finish");
            return true;
        }
         
        /// <summary>
        /// Updates the validator.
        /// </summary>
        public void UpdateValidator()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdateValidator", "Begin");
            try
            {
                string errorMessage = string.Empty;
                // Create and run thread
                ValidatorThread = new Thread(new ThreadStart(() =>
                {
                    IsValidatorFailed = false;
                    IsValidatorCompleted = false;
                    IsDownloadingValidator = true;
                    ValidatorProgressText = "Downloading...";
                    UpdateManager update = new UpdateManager(this, "LanteTroPDF", string.Empty, ref errorMessage, Is32Process);
                    ValidatorErrorMessage = errorMessage;
                    // Download and install latest update
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                        CancelValidatorTask();
                    update.DownloadUpdate(ref errorMessage);
                    ValidatorErrorMessage = errorMessage;
                    // Both the ref message and update._ErrorMessage signal a failed download.
                    if (!string.IsNullOrWhiteSpace(errorMessage) || !string.IsNullOrWhiteSpace(update._ErrorMessage))
                        CancelValidatorTask();
                }));
                ValidatorThread.Start();
            }
            catch (ThreadAbortException)
            {
                ValidatorThread.Join();
            }
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "UpdateValidator", "Finish");
        }


        /// <summary>
        /// Sets and gets the PDFPercentage
        /// </summary>
        /// <returns>PDFPercentage</returns>
        public int PDFPercentage
        {
            get
            {
                return _PDFPercentage;
            }
            set
            {
                _PDFPercentage = value;

                this.RaisePropertyChanged(() => PDFPercentage);
            }
        }

        /// <summary>
        /// Sets and gets the ValidatorPercentage
        /// </summary>
        /// <returns>ValidatorPercentage</returns>
        public int ValidatorPercentage
        {
            get
            {
                return _ValidatorPercentage;
            }
            set
            {
                _ValidatorPercentage = value;

                this.RaisePropertyChanged(() => ValidatorPercentage);
            }
        }


        /// <summary>
        /// Cancels the validator task.
        /// </summary>
        private void CancelValidatorTask()
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CancelValidatorTask", "Begin");
            IsValidatorCompleted = false;
            IsValidatorLatestVersion = false;
            IsValidatorCheckerFailed = false;
            IsDownloadingValidator = false;
            IsValidatorFailed = true;
            if (ValidatorThread != null)
                ValidatorThread.Abort();
            ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerViewModel", "CancelValidatorTask", "Finish");
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
