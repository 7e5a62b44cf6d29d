/*
 * Shows a progress window that runs an update check on a BackgroundWorker, in one of two modes
 * chosen by the constructor argument. In check-now mode the worker starts once the window has
 * loaded and reports stepped progress to the bar. That run always ends with a DownloadUpdate call
 * and then closes the window. In automatic mode the constructor first uses AutomaticChecker and
 * returns early, creating no worker, unless an installed product has automatic updating on.
 * Otherwise the worker starts at once, reports no progress, and opens a dialog on its own STA
 * thread only when an update is found.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

using LoggerLibrary;

namespace GarsaNex.LanteTro.CLUpdateChecker {
  /// <summary>
  /// Interaction logic for CheckUpdatesProgressBar.xaml
  /// </summary>
  public partial class CheckUpdatesProgressBar : Window {        
    /// <summary>
    /// Stays null when the constructor returns early in automatic mode, which is why
    /// btnCancel_Click tests it.
    /// </summary>
    private BackgroundWorker _worker;
    /// <summary>
    /// True selects the check-now path. It governs where the worker starts, whether progress is
    /// shown and whether the window closes when the worker completes.
    /// </summary>
    private bool IsCheckUpdatesNow;    

    public CheckUpdatesProgressBar(bool isCheckNow) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdatesProgressBar", "Begin");

      InitializeComponent();

      IsCheckUpdatesNow = isCheckNow;
      if (!isCheckNow) {        
        bool pdfInstalled = AutomaticChecker.CheckPDFInstalled();
        bool validatorInstalled = AutomaticChecker.CheckValidatorInstalled();
        // Exits early when each product is either not installed or has automatic updating off. For
        // example, if the PDF product is installed with its setting true and the validator is
        // absent, the first clause is false and setup continues. CheckPDFInstalled runs before
        // CheckPDFAutomaticUpdate because the latter reads the build number it sets.
        // Short-circuiting skips the settings read for any product that is not installed.
        if ((!pdfInstalled || (pdfInstalled && !AutomaticChecker.CheckPDFAutomaticUpdate())) &&
            ((!validatorInstalled || (validatorInstalled && !AutomaticChecker.CheckValidatorAutomaticUpdate())))) {
          ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdatesProgressBar", "Finish");            
          return;
        }
      }

      Loaded += CheckUpdatesProgressBar_Loaded;

      _worker = new BackgroundWorker();
      // Needed for the ReportProgress calls, which throw InvalidOperationException without it.
      _worker.WorkerReportsProgress = true;
      _worker.WorkerSupportsCancellation = true;
      _worker.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
      _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
      _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
           
      progress.Minimum = 0;
      progress.Maximum = 100;

      // Automatic mode starts the worker here, before the window loads; check-now mode waits for
      // CheckUpdatesProgressBar_Loaded instead.
      if (!IsCheckUpdatesNow)
        InitializeWorker();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdatesProgressBar", "Finish");
    }
    private void CheckUpdatesProgressBar_Loaded(object sender, RoutedEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdatesProgressBar_Loaded", "Begin");
      if (IsCheckUpdatesNow)
        InitializeWorker();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdatesProgressBar_Loaded", "Finish");
    }
    /// <summary>
    /// Raised through the context captured when the worker started. In check-now mode that is the
    /// UI thread, through the Loaded handler, so the controls can be set here.
    /// </summary>
    private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "_worker_ProgressChanged", "Begin");
      if (IsCheckUpdatesNow){
        progress.Value = e.ProgressPercentage;
        txtProgressValue.Text = e.ProgressPercentage.ToString();
      }        
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "_worker_ProgressChanged", "Finish");
    }
    
    private void InitializeWorker() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "InitializeWorker", "Begin");
      // RunWorkerAsync throws InvalidOperationException while the worker is busy, so a repeated
      // start request is ignored.
      if (!_worker.IsBusy)
        _worker.RunWorkerAsync();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "InitializeWorker", "Finish");
    }

    /// <summary>
    /// Runs on a thread-pool thread, so it does not touch window controls; progress reaches them
    /// only through ReportProgress and _worker_ProgressChanged. ProgressListener is reset before
    /// any progress is reported in this run.
    /// </summary>
    private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "backgroundWorker1_DoWork", "Begin");
      ProgressListener.Reset();
      if (IsCheckUpdatesNow)
        CheckUpdates();
      else
        AutomaticCheckUpdates();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "backgroundWorker1_DoWork", "Finish");
    }
    private void AutomaticCheckUpdates() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "AutomaticCheckUpdates", "Begin");
      bool automaticPDFUpdateAllowed = false, automaticValidatorUpdateAllowed = false;
      // The constructor fills both ref flags. Both start false, so a product is skipped unless the
      // checker sets its flag.
      CLUpdateChecker updateManager = new CLUpdateChecker(IsCheckUpdatesNow, ref automaticPDFUpdateAllowed, 
                                                                            ref automaticValidatorUpdateAllowed);

      if (automaticPDFUpdateAllowed || automaticValidatorUpdateAllowed) {
        bool connectedToPDFServer = false, connectedToValidatorServer = false;
        // Connects only for products that are installed and allowed, and checks updates only over
        // a successful connection. A failed connection therefore leaves that product's
        // availability false.
        if (updateManager.isPDFInstalled && automaticPDFUpdateAllowed)
          connectedToPDFServer = updateManager.ConnectPDFServer();
        if (updateManager.isValidatorInstalled && automaticValidatorUpdateAllowed)
          connectedToValidatorServer = updateManager.ConnectValidatorServer();

        if (connectedToPDFServer || connectedToValidatorServer) {
          bool isPDFUpdateAvailable = false, isValidatorUpdateAvailable = false;
          if (updateManager.isPDFInstalled && connectedToPDFServer)
            isPDFUpdateAvailable = updateManager.CheckAvailableUpdatesPDF();
          if (updateManager.isValidatorInstalled && connectedToValidatorServer)
            isValidatorUpdateAvailable = updateManager.CheckAvailableUpdatesValidator();

          if (isPDFUpdateAvailable || isValidatorUpdateAvailable) {
            // WPF windows need an STA thread, and the worker runs on an MTA pool thread, so the
            // dialog gets its own STA thread. The worker does not join this thread, so DoWork can
            // finish while the dialog is still open.
            var thrAutomaticUpdateAvailableShow = new Thread(() => {
              AvailableUpdateMessage availableUpdatesMessage = null;
              // An empty string stands for the product without an update; for example, if only the
              // validator has one, the arguments are string.Empty and the validator version.
              if (isPDFUpdateAvailable && isValidatorUpdateAvailable)
                availableUpdatesMessage = new AvailableUpdateMessage(updateManager.GetPDFAvailableVersion(), updateManager.GetValidatorAvailableVersion());
              else if (isPDFUpdateAvailable && !isValidatorUpdateAvailable)
                availableUpdatesMessage = new AvailableUpdateMessage(updateManager.GetPDFAvailableVersion(), string.Empty);
              else if (!isPDFUpdateAvailable && isValidatorUpdateAvailable)
                availableUpdatesMessage = new AvailableUpdateMessage(string.Empty, updateManager.GetValidatorAvailableVersion());
              if (availableUpdatesMessage != null) {
                availableUpdatesMessage.ShowDialog();
                // Download runs only when the dialog is accepted. The last two arguments are true
                // for a product with no available update.
                if (availableUpdatesMessage.DialogResult == true)
                  updateManager.DownloadUpdate(updateManager.PDFErrorMessage, updateManager.ValidatorErrorMessage,
                                                  !(isPDFUpdateAvailable), !(isValidatorUpdateAvailable));
              }
            });
            thrAutomaticUpdateAvailableShow.SetApartmentState(ApartmentState.STA);
            thrAutomaticUpdateAvailableShow.Start();
          }
        }
      }
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "AutomaticCheckUpdates", "Finish");
    }
    private void CheckUpdates() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdates", "Begin");
      bool automaticPDFUpdateAllowed = false, automaticValidatorUpdateAllowed = false;
      CLUpdateChecker updateManager = new CLUpdateChecker(IsCheckUpdatesNow, ref automaticPDFUpdateAllowed, ref automaticValidatorUpdateAllowed);
      bool isPDFUpdateAvailable = false, isValidatorUpdateAvailable = false;
      bool connectedToPDFServer = false, connectedToValidatorServer = false;
      // Progress steps are 10 once at least one product is allowed, 50 once a server connection
      // succeeds, and 100 always. A run with nothing allowed therefore reports only 100.
      if (automaticPDFUpdateAllowed || automaticValidatorUpdateAllowed) {
        ReportProgress(10);
        if (updateManager.isPDFInstalled && automaticPDFUpdateAllowed)
          connectedToPDFServer = updateManager.ConnectPDFServer();
        if (updateManager.isValidatorInstalled && automaticValidatorUpdateAllowed)
          connectedToValidatorServer = updateManager.ConnectValidatorServer();
        if (connectedToPDFServer || connectedToValidatorServer) {
          ReportProgress(50);
          if (updateManager.isPDFInstalled && connectedToPDFServer)
            isPDFUpdateAvailable = updateManager.CheckAvailableUpdatesPDF();
          if (updateManager.isValidatorInstalled && connectedToValidatorServer)
            isValidatorUpdateAvailable = updateManager.CheckAvailableUpdatesValidator();
        }
      }
      ReportProgress(100);
      // Unlike the automatic path, this call happens even when no update was found; both flags are
      // then true.
      updateManager.DownloadUpdate(updateManager.PDFErrorMessage, updateManager.ValidatorErrorMessage,
                                      !isPDFUpdateAvailable, !isValidatorUpdateAvailable);
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "CheckUpdates", "Finish");
    }
    /// <summary>
    /// Passes the step through ProgressListener and reports its Percentage rather than the raw
    /// value. Nothing is reported in automatic mode.
    /// </summary>
    private void ReportProgress(int per) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "ReportProgress", "Begin");
      if (IsCheckUpdatesNow) {
        ProgressListener.Instance.ReceiveProgressPercentage(per);
        _worker.ReportProgress(ProgressListener.Instance.Percentage);
      }
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "ReportProgress", "Finish");
    }

    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "backgroundWorker1_RunWorkerCompleted", "Begin");
      // Only check-now mode closes the window here. In automatic mode this handler runs once
      // DoWork returns, which can be before the update dialog has been answered.
      if (IsCheckUpdatesNow)
        Close();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "backgroundWorker1_RunWorkerCompleted", "Finish");
    }
    
    private void btnCancel_Click(object sender, RoutedEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "btnCancel_Click", "Begin");
      // CancelAsync only sets CancellationPending on the worker; the window closes either way.
      if (_worker != null)
        _worker.CancelAsync();
      Close();
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "btnCancel_Click", "Finish");
    }
    private void Minimize_Click(object sender, RoutedEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "Minimize_Click", "Begin");
      this.WindowState = System.Windows.WindowState.Minimized;
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "Minimize_Click", "Finish");
    }
    private void TitleBar_MouseDown(object sender, MouseButtonEventArgs e) {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "TitleBar_MouseDown", "Begin");
      if (e.ChangedButton == MouseButton.Left) {
        // DragMove throws InvalidOperationException unless the left button is down, hence the
        // button test.
        DragMove();
      }
      ActionLogger.GetInstance.Log("CLUpdateChecker", "CheckUpdatesProgressBar", "TitleBar_MouseDown", "Finish");
    }
  }
}
