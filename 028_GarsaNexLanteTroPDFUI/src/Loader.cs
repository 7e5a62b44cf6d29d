/*
 * Loads a plugin user interface for a host document viewer and answers that host's callbacks
 * across an AppDomain boundary. Load checks the license and then calls Display. Display validates
 * the document structure while a splash screen runs on its own STA thread, then starts the
 * bootstrapper and shows the main window modally. The splash thread and the UI thread share state
 * through the static SplashFlag, Counter and Message on DocumentFactory. SelectionChanged and
 * PageViewChanged forward host events to handlers and return 0 on success or -1 after logging a
 * failure.
 */
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.StructureValidator;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.UI
{
    public class Loader : MarshalByRefObject, IService
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool DestroyWindow(IntPtr hwnd);

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {

        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }

        [SecurityPermission(SecurityAction.Demand,
        Flags = SecurityPermissionFlag.ControlAppDomain)]
        public void Load(IntPtr pluginExtension)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "Load", "Begin");
            DocumentFactory.PDFLicenseManager = new LicenseManager.LicenseManager("LanteTroPDF", "40023");
            // Short-circuit order matters: NewLicense(false) runs only when IsLicense is false and
            // IsSingleLinces is true. If neither branch succeeds, nothing is shown and Load just
            // logs its finish.
            if (DocumentFactory.PDFLicenseManager.IsLicense || (DocumentFactory.PDFLicenseManager.IsSingleLinces && DocumentFactory.PDFLicenseManager.NewLicense(false)))
            {
                Display(pluginExtension);
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "Load", "Finish");

        }

        private void Display(IntPtr pluginExtension)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "Display", "Begin");
            // The splash loop wakes about every 100 ms until another thread sets SplashFlag to
            // false. It redraws the message with the elapsed seconds.
            DocumentFactory.STAThread = new Thread(() =>
            {
                DocumentFactory.SplashFlag = true;
                DocumentFactory.Counter = 0;
                SplashScreen.Splash s = new SplashScreen.Splash();
                s.Show();
                System.Diagnostics.Stopwatch stopwatchClient = new System.Diagnostics.Stopwatch();
                try
                {
                    while (DocumentFactory.SplashFlag)
                    {
                        // A null or blank Message falls back to "{0}", so only the elapsed time is
                        // shown. Otherwise Message must contain a {0} placeholder for the time.
                        string message = string.IsNullOrWhiteSpace(DocumentFactory.Message) ? "{0}" : DocumentFactory.Message;
                        // Seconds plus tenths, for example 2345 ms gives 2345/1000 = 2 and
                        // (2345%1000)/100 = 3, shown as "2.3".
                        message = string.Format(message, string.Format("{0}.{1}", stopwatchClient.ElapsedMilliseconds / 1000, (stopwatchClient.ElapsedMilliseconds % 1000) / 100));
                        s.Message(message);
                        System.Threading.Thread.Sleep(100);
                        // The stopwatch is first started here, not at creation. Any other thread
                        // that resets Counter to 0 restarts the displayed timer, as Display does
                        // when the validation message is set.
                        if (DocumentFactory.Counter == 0) stopwatchClient.Restart();
                        DocumentFactory.Counter++;
                    }
                }
                catch (ThreadAbortException)
                {
                    // Cancels the abort so the finally block can close the splash window and the
                    // thread can end normally.
                    System.Threading.Thread.ResetAbort();
                }
                finally
                {
                    s.Close();
                    stopwatchClient.Stop();
                    stopwatchClient = null;
                }
            });
            try
            {
                // The splash thread, app and main window are created only when this check returns
                // a non-zero handle. Otherwise the finally block finds the thread not alive and
                // skips the join.
                if (IntegrityValidator.CheckDocument() != IntPtr.Zero)
                {
                    Application app1 = new App();
                    DocumentFactory.SplashFlag = true;
                    // The thread is a background thread so it cannot keep the process alive. It
                    // needs STA because the splash is a WPF window.
                    DocumentFactory.STAThread.IsBackground = true;
                    DocumentFactory.STAThread.SetApartmentState(ApartmentState.STA);
                    DocumentFactory.STAThread.Start();
                    // Resetting Counter after Start makes the splash loop restart its stopwatch,
                    // so the timer counts from the validation step.
                    DocumentFactory.Counter = 0;
                    DocumentFactory.Message = Messages.SplashValidate;

                    // Validation, closing the active document and resetting the validator run in
                    // this order while the splash stays visible.
                    IntegrityValidator.ValidateStructureIntegrity(pluginExtension, null);

                    DocumentFactory.CloseAcrobatActiveDocument();

                    IntegrityValidator.ResetErrorLog(null);
                    IntegrityValidator.ResetValidator();

                    using (var prismBootstrapper = new CLBootstrapper())
                    {
                        CultureInfo ci = new CultureInfo("en-US");
                        // The decimal separator is forced to "." and applied to the dispatcher
                        // thread's culture below.
                        ci.NumberFormat.NumberDecimalSeparator = ".";

                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                        prismBootstrapper.Run();

                        DocumentFactory.PluginExtension = pluginExtension;
                        // Explicit shutdown keeps the application alive while windows open and
                        // close, until the Shutdown calls after ShowDialog returns.
                        Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                        Application.Current.MainWindow = prismBootstrapper.Shell as Window;
                        Application.Current.MainWindow.Closing += new CancelEventHandler((sender, e) =>
                        {
                            // Only an uncancelled close stops the dispatcher of the thread raising
                            // Closing.
                            if (!e.Cancel)
                                Dispatcher.CurrentDispatcher.InvokeShutdown();
                        });

                        Application.Current.Dispatcher.Thread.CurrentCulture = ci;
                        // Blocks until the main window closes.
                        Application.Current.MainWindow.ShowDialog();
                        Application.Current.Shutdown();
                        app1.Shutdown();
                        ci = null;
                    }
                }
            }
            finally
            {
                // Clearing the flag ends the splash loop. Join waits at most 200 ms, so Display
                // does not hang on a slow splash thread.
                DocumentFactory.SplashFlag = false;
                if (DocumentFactory.STAThread != null && DocumentFactory.STAThread.IsAlive) DocumentFactory.STAThread.Join(200);
                pluginExtension = IntPtr.Zero;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "Display", "Finish");
        }

        #region MarshalByRefObject Implementation

        public int SelectionChanged(IntPtr avPageView, int selectionPageNum, ASFixedRect asFixedRect)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "SelectionChanged", "Begin");
            try
            {
                // Each entry keyed "From" or "To" produces its own warning box. Any other key is
                // ignored, and because keys are unique at most two boxes appear per call.
                Dictionary<string, string> missingEntries = RoleMap.RoleMapView.IsExistEmptyRoleMap;
                if(missingEntries.Count > 0)
                {
                    foreach (KeyValuePair<string, string> pair in missingEntries)
                    {
                        if(pair.Key == "From") System.Windows.MessageBox.Show(Messages.CustomRolemapMissing, Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                        if (pair.Key == "To") System.Windows.MessageBox.Show(string.Format(Messages.MappedToMissing, pair.Value), Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                // The selection is forwarded only when a document exists and is not busy. It is
                // dropped silently when no active handler exists.
                if (DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
                {
                    ModelElementSelectionHandler mesHandler = ModelElementSelectionHandler.GetActiveInstance();
                    if (mesHandler != null)
                    {
                        mesHandler.HandleSelectionChanged(avPageView, selectionPageNum, asFixedRect);
                    }
                }
                missingEntries.Clear();
                missingEntries = null;
            }
            catch (Exception e)
            {
                // The error is logged without a message box, and -1 tells the host the callback
                // failed.
                LogError(e, false);
                return -1;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "SelectionChanged", "Finish");

            return 0;
        }

        public int PageViewChanged(int changeFlags)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "PageViewChanged", "Begin");
            try
            {
                // The host's change flags are passed on unchanged. The same 0/-1 return rule as
                // SelectionChanged applies.
                PageViewHandler.HandlePageViewChanged(changeFlags);
            }
            catch (Exception ex)
            {
                LogError(ex, false);
                return -1;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "PageViewChanged", "Finish");
            return 0;
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "InitializeLifetimeService", "Begin");
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "InitializeLifetimeService", "Finish");
            // A null lease means infinite lifetime, so the remoting lease never expires this
            // object while the host holds it.
            return null;
        }

        #endregion


        #region Log Error
        /// <summary>
        /// A message is shown by default. The host callbacks in this class pass false, so they only
        /// log the error.
        /// </summary>
        public void LogError(Exception ex, bool showErrorMessage = true)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "LogError", "Begin");
            LogManager.WriteMessage(ex, showErrorMessage);
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "LogError", "Finish");
        }

        #endregion
    }
}
