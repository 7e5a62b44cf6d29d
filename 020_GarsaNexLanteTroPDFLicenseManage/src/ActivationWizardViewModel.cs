/*
 * Drives the activation wizard: it holds the ordered page view models, tracks the current page,
 * and exposes Prism commands for next, previous and cancel. Pages are built lazily on first access
 * as product key, activation mode and warning. Whenever the shared License raises "IsValid", the
 * list is reshaped: from the first page the later pages are rebuilt, and from the activation-mode
 * page the email page is added or dropped ahead of a fresh warning page. Moving forward depends on
 * the current page's IsValid. Closing is only signalled through RequestClose.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.SataLiteResources;


/// <summary>
/// Namespace of License manager.
/// </summary>
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Class of Activation Wizard View Model.
    /// </summary>
    internal class ActivationWizardViewModel : NotificationObject
    {
        /// <summary>
        /// Declare Cancel Command.
        /// </summary>
        private DelegateCommand _cancelCommand;

        /// <summary>
        /// Declare Active Page.
        /// </summary>
        private ActivationWizardViewModelBase _currentPage;

        /// <summary>
        /// Declare Move NeXt Command.
        /// </summary>
        private DelegateCommand _moveNextCommand;

        /// <summary>
        /// Declare Move Previous Command.
        /// </summary>
        private DelegateCommand _movePreviousCommand;

        /// <summary>
        /// Declare Activation Wizard Pages.
        /// </summary>
        private ObservableCollection<ActivationWizardViewModelBase> _pages;

        /// <summary>
        /// Declare License Model.
        /// </summary>
        private License _license;

        /// <summary>
        /// Constructor of <see cref="PDF.LicenseManager.ActivationWizardViewModel"/>.
        /// </summary>        
        /// <param name="license"></param>        
        public ActivationWizardViewModel(License license)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "ActivationWizardViewModel", "Begin");            
            _license = license;
            // Reading Pages here runs CreatePages, which builds every page from this.License, so
            // this must come after _license is assigned.
            CurrentPage = Pages[0];
            _license.PropertyChanged -= _license_PropertyChanged;
            // The wizard learns about edits only through this event; the page setters call
            // License.LicensedPropertyChanged("IsValid") after each change.
            _license.PropertyChanged += _license_PropertyChanged;
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "ActivationWizardViewModel", "Finish");
        }

        /// <summary>
        /// Handle License property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _license_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "_license_PropertyChanged", "Begin");
            // Only the "IsValid" notification reshapes pages; other property names just log and
            // return.
            if (e.PropertyName == "IsValid")
            {
                bool flag = false;
                // Iterates a copy because pages are removed from _pages inside the loop.
                foreach (ActivationWizardViewModelBase vm in _pages.ToList())
                {
                    int indexofpage = Pages.IndexOf(vm);

                    // Later pages are discarded only while the first page is current; e.g. with
                    // [key, mode, warning] on the key page, mode and then warning are removed
                    // (warning slides to index 1 first), and flag becomes true.
                    if (CurrentPageIndex == 0)
                    {
                        if (indexofpage == 0)
                        {
                            continue;
                        }

                        _pages.RemoveAt(indexofpage);
                        flag = true;
                    }
                }

                // Re-adds fresh mode and warning pages; the new ActivationModeViewModel also
                // resets the License to internet activation.
                if (flag) AddExtraPages();

                // On the mode page the tail is rebuilt in order, giving [key, mode, email,
                // warning] for email activation or [key, mode, warning] otherwise.
                if (_currentPage is ActivationModeViewModel)
                {
                    foreach (ActivationWizardViewModelBase vm in _pages.ToList())
                    {
                        if (vm is EmailActivationViewModel || vm is LicenseWarningViewModel) _pages.Remove(vm);
                    }

                    // Add Email Page
                    if (_license.ActivateByEmail)
                    {
                        EmailActivationViewModel viewmodel = new EmailActivationViewModel(this.License);
                        _pages.Add(viewmodel);
                    }

                    //Add warning page
                    LicenseWarningViewModel warningviewmodel = new LicenseWarningViewModel(this.License);
                    _pages.Add(warningviewmodel);
                }
                // The page count and the current page's validity may have changed, so both
                // commands re-query CanExecute and IsOnLastPage is re-announced.
                MoveNextCommand.RaiseCanExecuteChanged();
                MovePreviousCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => IsOnLastPage);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "_license_PropertyChanged", "Finish");
        }

        /// <summary>
        /// Gets the current page.
        /// </summary>
        public ActivationWizardViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {

                // Assigning the same page raises no notifications.
                if (value == _currentPage) return;
                // The previous page is cleared before the new one is marked, so views bound to
                // IsCurrentPage see a single active page.
                if (_currentPage != null) _currentPage.IsCurrentPage = false;
                _currentPage = value;
                if (_currentPage != null) _currentPage.IsCurrentPage = true;
                RaisePropertyChanged(() => CurrentPage);
                RaisePropertyChanged(() => IsOnLastPage);
                RaisePropertyChanged(() => IsFirstPage);
            }
        }


        /// <summary>
        /// Event on close window.
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// Gets the boolean Value based on whether it is first page or not.
        /// </summary>
        public bool IsFirstPage
        {
            get { return CurrentPageIndex == 0; }
        }

        /// <summary>
        /// Gets the boolean Value based on whether it is last page or not.
        /// </summary>
        public bool IsOnLastPage
        {
            // With three pages, this is true only at index 2; while no page is current the index
            // is -1, which is false for any non-empty list.
            get { return CurrentPageIndex == Pages.Count - 1; }
        }

        /// <summary>
        /// Gets the all pages.
        /// </summary>
        public ObservableCollection<ActivationWizardViewModelBase> Pages
        {
            get
            {
                // Builds the default pages on first read, including reads made through
                // CurrentPageIndex.
                if (_pages == null)
                    CreatePages();

                return _pages;
            }

            set { _pages = value; }
        }

        /// <summary>
        /// Gets the License Information.
        /// </summary>
        public License License
        {
            get { return _license; }
        }

        /// <summary>
        /// Gets the Current Page Index.
        /// </summary>
        private int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                {
                    return -1;
                }
                // IndexOf gives -1 if the current page is not in the list.
                return Pages.IndexOf(CurrentPage);
            }
        }



        #region "Methods"

        /// <summary>
        /// Method to Create Pages.
        /// </summary>
        private void CreatePages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "CreatePages", "Begin");
            // Starts with the product-key page; AddExtraPages then appends mode and warning,
            // giving three pages.
            _pages = new ObservableCollection<ActivationWizardViewModelBase>();
            ProductKeyViewModel productKeyViewModel = new ProductKeyViewModel(this.License);
            _pages.Add(productKeyViewModel);
            AddExtraPages();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "CreatePages", "Finish");
        }

        /// <summary>
        /// Method to Add Extra pages.
        /// </summary>
        private void AddExtraPages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "AddExtraPages", "Begin");
            // Each call creates new instances rather than reusing earlier ones.
            _pages.Add(new ActivationModeViewModel(this.License));
            _pages.Add(new LicenseWarningViewModel(this.License));
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "AddExtraPages", "Finish");
        }

        /// <summary>
        /// Method to Raise Event Request Close.
        /// </summary>
        private void OnRequestClose()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "OnRequestClose", "Begin");
            // Copied to a local so the null check and the call use the same delegate list.
            EventHandler handler = RequestClose;

            if (handler != null) handler(this, EventArgs.Empty);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "OnRequestClose", "Finish");
        }
        #endregion

        #region "Cancel Command"

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                // Created on first access and cached; CanCancel is re-read each time the command
                // is queried.
                return _cancelCommand ?? (_cancelCommand = new DelegateCommand(() => CancelOrder(), () => CanCancel));
            }
        }

        /// <summary>
        /// Can Cancel.
        /// </summary>
        private bool CanCancel
        {
            // Cancelling is disabled once the License is marked as licensed.
            get { return !this.License.IsLicense; }
        }

        /// <summary>
        /// Method to Cancel.
        /// </summary>
        private void CancelOrder()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "CancelOrder", "Begin");
            // An unlicensed License is dropped before closing, so License reads return null
            // afterwards; a licensed one is kept.
            if (!_license.IsLicense) _license = null;
            OnRequestClose();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "CancelOrder", "Finish");
        }
        #endregion

        #region "Move Previous Command"

        /// <summary>
        /// Gets the Move Previous Command.
        /// </summary>
        public DelegateCommand MovePreviousCommand
        {
            get
            {
                return _movePreviousCommand ?? (_movePreviousCommand = new DelegateCommand(() => MoveToPreviousPage(),
                        () => CanMoveToPreviousPage));
            }
        }

        /// <summary>
        /// Can Move to Previous page.
        /// </summary>
        private bool CanMoveToPreviousPage
        {
            // Needs a page before the current one and a non-null, unlicensed License; the null
            // check covers the state after CancelOrder clears _license.
            get { return 0 < CurrentPageIndex && this.License != null && !this.License.IsLicense; }
        }

        /// <summary>
        /// Method to Move previous page.
        /// </summary>
        private void MoveToPreviousPage()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "MoveToPreviousPage", "Begin");
            // Re-checks the guard, so a call made while the command is disabled only refreshes the
            // commands.
            if (CanMoveToPreviousPage) CurrentPage = Pages[CurrentPageIndex - 1];
            MoveNextCommand.RaiseCanExecuteChanged();
            MovePreviousCommand.RaiseCanExecuteChanged();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "MoveToPreviousPage", "Finish");
        }

        #endregion

        #region "Move Next Command"

        /// <summary>
        /// Gets the Move Next Command.
        /// </summary>
        public DelegateCommand MoveNextCommand
        {
            get
            {
                return _moveNextCommand ?? (_moveNextCommand = new DelegateCommand(() => MoveToNextPage(),
                        () => CanMoveToNextPage));
            }
        }

        /// <summary>
        /// Get if Can Move to Next Page.
        /// </summary>
        private bool CanMoveToNextPage
        {
            // Forward movement depends only on the current page's IsValid; e.g. a concurrent page
            // with no port number blocks it.
            get { return CurrentPage != null && CurrentPage.IsValid(); }
        }

        /// <summary>
        /// Method to Move to Next Page.
        /// </summary>
        private void MoveToNextPage()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "MoveToNextPage", "Begin");
            if (CanMoveToNextPage)
            {
                // A valid Next on the last page closes the wizard instead of advancing; e.g. with
                // four pages, Next at index 3 raises RequestClose.
                if (CurrentPageIndex < Pages.Count - 1) CurrentPage = Pages[CurrentPageIndex + 1];
                else
                {
                    OnRequestClose();
                }
            }
            MoveNextCommand.RaiseCanExecuteChanged();
            MovePreviousCommand.RaiseCanExecuteChanged();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationWizardViewModel", "MoveToNextPage", "Finish");
        }

        #endregion
    }
}
