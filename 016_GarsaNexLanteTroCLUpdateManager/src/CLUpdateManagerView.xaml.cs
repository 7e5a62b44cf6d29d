/*
 * Hosts the update manager window: the constructor binds a view model built from the update check
 * results, and the close paths decide whether to start an elevated file-copy program before the
 * process ends. Both the window's Closing event and the close button go through CloseAction.
 * CloseAction calls RunCopyFilesProcess and then kills the current process unless Acrobat was
 * found running. Closing also cancels when the view model says closing is disabled. The other
 * handlers minimize the window, drag it and show the stored PDF or validator error text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using LoggerLibrary;
using UpdateCheckerResources = GarsaNex.LanteTro.CLUpdateChecker.Properties.Resources;

namespace GarsaNex.LanteTro.CLUpdateManager
{
	public partial class CLUpdateManagerView : Window
	{
		#region Constructors
		/// <summary>
		/// Handlers are attached after InitializeComponent so the named buttons exist. The view
		/// model is assigned last and is read back through DataContext by the Closing and
		/// error-button handlers.
		/// </summary>
		public CLUpdateManagerView(string pdfError, string validatorError, bool isPDFLatestVersion, bool isValidatorLatestVersion, bool is32Process)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CLUpdateManagerView", "Begin");
			InitializeComponent();
			Closing += CLUpdateManagerView_Closing;
			btnMin.Click += btnMin_Click;
			btnClose.Click += btnClose_Click;
			DataContext = new CLUpdateManagerViewModel(pdfError, validatorError, isPDFLatestVersion, isValidatorLatestVersion, is32Process);
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CLUpdateManagerView", "Finish");
		}

		#endregion

		#region Private Methods

		private void CLUpdateManagerView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CLUpdateManagerView_Closing", "Begin");
			var clUpdateManagerViewModel = DataContext as CLUpdateManagerViewModel;
			// Order matters here: when closing is disabled, CloseAction is never called, so
			// nothing is started or killed. Otherwise a true result, meaning Acrobat is running,
			// keeps the window open. A false result means CloseAction has already killed the
			// process.
			if (!clUpdateManagerViewModel.IsCloseBtnEnabled || CloseAction())
				e.Cancel = true;
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CLUpdateManagerView_Closing", "Finish");
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnClose_Click", "Begin");
			// Unlike the Closing handler, this path does not check IsCloseBtnEnabled, and it
			// ignores the returned flag. If Acrobat is running, the window simply stays open.
			CloseAction();
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnClose_Click", "Finish");
		}

		/// <summary>
		/// Returns true only when a running Acrobat blocked the copy. In every other case the
		/// current process is killed: the copy program was started, no update files were found, or
		/// the Acrobat class key is missing.
		/// </summary>
		private bool CloseAction()
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CloseAction", "Begin");
			bool closeCurrentProcess = RunCopyFilesProcess();
			if (!closeCurrentProcess)
				CloseCurrentProcess();
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CloseAction", "Finish");
			return closeCurrentProcess;

		}

		private static bool RunCopyFilesProcess()
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "RunCopyFilesProcess", "Begin");
			bool process = false;
			RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
			const string keyName = @"SOFTWARE\Classes\AcroExch.Document\AcrobatVersion";
			RegistryKey keyClassname = localKey.OpenSubKey(keyName);
			string registryPath = string.Empty;
			var installFolder = string.Empty;
			// Without the class key, nothing is searched and false is returned, which still lets
			// CloseAction end the process.
			if (keyClassname != null)
			{
				// The default value of the AcrobatVersion key gives the version, which selects
				// that version's InstallPath key. The default value of that key is the install
				// folder.
				string classvalue = Convert.ToString(keyClassname.GetValue(""));
				registryPath = @"SOFTWARE\Adobe\Adobe Acrobat\" + classvalue + @"\InstallPath";
				RegistryKey keyInstallPath = localKey.OpenSubKey(registryPath);
				installFolder = Convert.ToString(keyInstallPath.GetValue(""));
				// A trailing backslash is added so that the folder name can be appended directly,
				// for example "C:\Acrobat" becomes "C:\Acrobat\LanteTro Update Manager\".
				if (!installFolder.EndsWith(@"\"))
					installFolder += @"\";
				installFolder += @"LanteTro Update Manager\";
				// The search is recursive, and any path containing UpdatePDF. or UpdateValid.
				// counts as a match. A file in a subfolder therefore also triggers the copy
				// program in the folder's root.
				foreach (string file in Directory.GetFiles(installFolder, "*", SearchOption.AllDirectories))
				{
					if (file.Contains("UpdatePDF.") || file.Contains("UpdateValid."))
					{
						var updatedFilingFile = installFolder + @"GarsaNex.LanteTro.CLCopyFiles.exe";
						// If the copy program is absent, the loop moves on to the next file and
						// checks again for each later match.
						if (File.Exists(updatedFilingFile))
						{
							//Valida Acrobat not started.
							foreach (Process currentProcess in Process.GetProcesses())
							{
                                string result = currentProcess.ProcessName;
								// Names are compared lower-cased, so Acrobat, ACROBAT and acrobat
								// all block the copy. The first hit shows a warning and returns
								// true.
								if (result.ToLower() == "acrobat")
								{
									process = true;
									MessageBox.Show(Properties.Resources.AcrobatLockedSetup, Properties.Resources.ApplicationTitle,
										MessageBoxButton.OK,
										MessageBoxImage.Exclamation);
									ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "RunCopyFilesProcess", "Finish");
									return process;
								}
							}
							if (!process)
							{
								//Run the copy process.
								Process startInfo = new Process();
								startInfo.StartInfo.FileName = updatedFilingFile;
								// The runas verb asks Windows to start the copy program elevated.
								// The break then ends the search, so the program is started at
								// most once per call and false is returned below.
								startInfo.StartInfo.Verb = "runas";
								startInfo.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
								startInfo.Start();
								break;
							}
							ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "RunCopyFilesProcess", "Finish");
							return process;
						}
					}
				}

			}
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "RunCopyFilesProcess", "Finish");
			return process;
		}

		private static void CloseCurrentProcess()
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CloseCurrentProcess", "Begin");
			// Killing ends the whole process rather than closing the window through the normal
			// shutdown.
			Process.GetCurrentProcess().Kill();
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "CloseCurrentProcess", "Finish");
		}

		private void btnMin_Click(object sender, RoutedEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnMin_Click", "Begin");
			WindowState = WindowState.Minimized;
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnMin_Click", "Finish");
		}
		private void TitleBar_MouseDown(object sender, MouseButtonEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "TitleBar_MouseDown", "Begin");
			// DragMove is only valid while the left button is pressed, hence the check.
			if (e.ChangedButton == MouseButton.Left)
			{
				DragMove();
			}
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "TitleBar_MouseDown", "Finish");
		}

		private void btnPDFFailed_Click(object sender, RoutedEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnPDFFailed_Click", "Begin");
			// The text comes from the view model set in the constructor. The title uses the
			// UpdateChecker resources, whereas the Acrobat warning uses this project's resources.
			MessageBox.Show(((CLUpdateManagerViewModel)DataContext).PDFErrorMessage, UpdateCheckerResources.ApplicationTitle,
								MessageBoxButton.OK,
								MessageBoxImage.Error);
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnPDFFailed_Click", "Finish");
		}

		private void btnValidatorFailed_Click(object sender, RoutedEventArgs e)
		{
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnValidatorFailed_Click", "Begin");
			// Same as the PDF case, but shows the validator error text.
			MessageBox.Show(((CLUpdateManagerViewModel)DataContext).ValidatorErrorMessage, UpdateCheckerResources.ApplicationTitle,
								MessageBoxButton.OK,
								MessageBoxImage.Error);
			ActionLogger.GetInstance.Log("CLUpdateManager", "CLUpdateManagerView", "btnValidatorFailed_Click", "Finish");
		}

		#endregion
	}
}
