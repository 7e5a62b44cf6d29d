/*
 * Acts as a plugin entry point living across app domains. Load checks the document, and only when
 * that check yields a non-zero handle does it build the WPF application, validate structure
 * integrity while a splash thread shows elapsed time, and then run the bootstrapper's shell as a
 * modal dialog. The splash thread and the main flow share state only through DocumentFactory's
 * static SplashFlag, Counter, Message and STAThread, so StartSplashScreen must create the thread
 * before StartSplashScreenThread starts it, and clearing SplashFlag ends its loop.
 * SelectionChanged and PageViewChanged are host callbacks returning 0 on success and -1 after
 * logging an exception.
 */
using CyviDor.Acrobat;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.StructureValidator;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Threading;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Security.Permissions;
using System.Collections.Generic;
using LoggerLibrary;
using System.Globalization;
using System.Windows.Media.TextFormatting;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System.ComponentModel;
using GarsaNex.LanteTro.PDF.UI;
using SplashScreen = GarsaNex.LanteTro.PDF.UI.SplashScreen;

namespace GarsaNex.LanteTro.Checker
{
    public class Loader : MarshalByRefObject, IService
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool DestroyWindow(IntPtr hwnd);

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {            
        }
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
        }

        //Main method for the plugin
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public void Load(IntPtr pluginExtension)
        {
            Display(pluginExtension);
        }

        private void Display(IntPtr pluginExtension)
        {
            // The splash thread is only created here; if the check below returns a zero handle it
            // is never started, and the finally block then just clears the flag.
            StartSplashScreen();
            try
            {
                var progressBar = IntegrityValidator.CheckDocument();
                if (progressBar != System.IntPtr.Zero)
                {
                    App app = new App();
                    StartSplashScreenThread();
                    try
                    {
                        // Setting Counter to 0 makes the splash loop restart its stopwatch on its
                        // next tick, so the shown time counts from the start of validation;
                        // Message is a format string whose {0} receives that time.
                        DocumentFactory.Counter = 0;
                        DocumentFactory.Message = Messages.SplashValidate;
                        IntegrityValidator.ValidateStructureIntegrity(pluginExtension);
                        DocumentFactory.CloseAcrobatActiveDocument();
                        IntegrityValidator.ResetErrorLog();
                        IntegrityValidator.ResetValidator();

                        var bootStrapper = new CLBootstrapper();
                        using (bootStrapper)
                        {
                            SetCultureInfo();

                            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                            bootStrapper.Run();

                            DocumentFactory.PluginExtension = pluginExtension;
                            // With OnExplicitShutdown, closing the shell does not end the
                            // application; the Shutdown calls after ShowDialog do.
                            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                            Application.Current.MainWindow = (bootStrapper.Shell as Window);
                            // The Closing handler runs on the window's thread, so the current
                            // dispatcher is the UI dispatcher, and it shuts down only when no
                            // handler has cancelled the close.
                            Application.Current.MainWindow.Closing += delegate(object sender, CancelEventArgs e)
                            {
                                if (!e.Cancel)
                                {
                                    Dispatcher.CurrentDispatcher.InvokeShutdown();
                                }
                            };
                            // Replaces the culture set by SetCultureInfo with a fresh en-US
                            // instance before the shell is shown.
                            Application.Current.Dispatcher.Thread.CurrentCulture = new CultureInfo("en-US");
                            Application.Current.MainWindow.ShowDialog();
                            Application.Current.Shutdown();
                            app.Shutdown();
                        }

                    }
                    catch (ModelException modelEx)
                    {
                        // The splash is stopped before logging, and the log is written with
                        // showErrorMessage true; any other exception type leaves Display after the
                        // finally block runs.
                        StopSplashScreen();
                        LogManager.WriteMessage(modelEx, true);
                    }
                }
            }
            finally
            {
                // Runs on every path, including a throwing check, so the splash loop always gets
                // the signal to end.
                DocumentFactory.SplashFlag = false;
                StopSplashScreen();
                pluginExtension = System.IntPtr.Zero;
            }
        }

        private void StartSplashScreen()
        {
            // The thread body shows the window and loops until SplashFlag is false, closing the
            // window in its finally block.
            DocumentFactory.STAThread 
                = new Thread(
                    new ThreadStart(() =>
                    {
                        //show splash screen
                        DocumentFactory.SplashFlag = true;
                        DocumentFactory.Counter = 0;
                        SplashScreen.Splash splashScreen = new SplashScreen.Splash();
                        splashScreen.Show();

                        //running loop
                        Stopwatch sw = new Stopwatch();
                        try
                        {
                            while (DocumentFactory.SplashFlag)
                            {
                                //message update
                                string message = String.IsNullOrWhiteSpace(DocumentFactory.Message) ? "{0}": DocumentFactory.Message;
                                // Elapsed time renders as whole seconds and tenths, e.g. 2350 ms
                                // gives "2.3"; with no message set the plain "{0}" shows only that
                                // number.
                                message = string.Format(message, string.Format("{0}.{1}", sw.ElapsedMilliseconds / 1000, sw.ElapsedMilliseconds % 1000 / 100));
                                splashScreen.Message(message);

                                //delay
                                var result = Task.Delay(100);
                                // Each tick blocks about 100 ms, so the text refreshes roughly ten
                                // times per second.
                                result.Wait();

                                //restart the timer when the counter has been reset
                                if (DocumentFactory.Counter == 0)
                                {
                                    sw.Restart();
                                }
                                DocumentFactory.Counter += 1;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // ResetAbort stops the abort from being rethrown, so the finally block
                            // closes the window and the thread ends normally.
                            Thread.ResetAbort();
                        }
                        finally
                        {
                            //close splash screen
                            splashScreen.Close();
                            //stop timer
                            sw.Stop();
                        }
                    })
                    );
        }

        private void StartSplashScreenThread()
        {
            DocumentFactory.SplashFlag = true;
            // STA is required for a thread that creates WPF windows; as a background thread it
            // does not keep the process alive.
            DocumentFactory.STAThread.IsBackground = true;
            DocumentFactory.STAThread.SetApartmentState(ApartmentState.STA);
            DocumentFactory.STAThread.Start();
        }

        private void StopSplashScreen()
        {
            DocumentFactory.SplashFlag = false;
            // Waits at most 200 ms, enough for a loop sleeping in its 100 ms delay to see the
            // cleared flag and close the window.
            if (DocumentFactory.STAThread != null && DocumentFactory.STAThread.IsAlive)
            {
                DocumentFactory.STAThread.Join(200);
            }
        }

        //Set the culture info for the Thread
        private void SetCultureInfo()
        {
            // Forcing "." as the decimal separator makes numbers such as 1.5 format as "1.5" on
            // the UI thread.
            var cultureInfo = new CultureInfo("en-US");
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Application.Current.Dispatcher.Thread.CurrentCulture = cultureInfo;
        }

        //Method which is called every time any element is selected
        public int SelectionChanged(IntPtr avPageView, int selectionPageNum, ASFixedRect asFixedRect)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "SelectionChanged", "Begin");

            try
            {
                // On each call every entry is checked: a "From" key shows the missing custom role
                // map warning, a "To" key shows a warning with the entry's value inserted, and
                // other keys are ignored.
                foreach (KeyValuePair<string, string> EmptyRolemapdetails in RoleMapView.IsExistEmptyRoleMap)
                {

                    if (EmptyRolemapdetails.Key == "From")
                        MessageBox.Show(Messages.CustomRolemapMissing, Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
                    if (EmptyRolemapdetails.Key == "To")
                        MessageBox.Show(string.Format(Messages.MappedToMissing, EmptyRolemapdetails.Value), Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);

                }


                // Selection is ignored while no document is loaded or the document is busy, and
                // the call still returns 0.
                if (DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
                {
                    var handler = ModelElementSelectionHandler.GetActiveInstance();
                    // With no active handler the null-conditional call does nothing.
                    handler?.HandleSelectionChanged(avPageView, selectionPageNum, asFixedRect);
                }
            }
            catch (Exception ex)
            {
                // Logged without showing a message to the user; -1 tells the caller the handling
                // failed.
                LogError(ex, false);
                return -1;
            }
            ActionLogger.GetInstance.Log("CommonLook Editor", "Loader", "SelectionChanged", "Finish");
            return 0;
        }

        //Method which is called every time when the page view is changed in Acrobat
        public int PageViewChanged(int changeFlags)
        {
            try
            {
                // Any exception is logged silently and reported as -1.
                PageViewHandler.HandlePageViewChanged(changeFlags);
            }
            catch (Exception ex)
            {
                LogError(ex, false);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A null lifetime service gives the remote object no lease, so it stays reachable across
        /// the app domain boundary until that domain unloads.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Shows an error message by default; the callbacks pass false to log silently.
        /// </summary>
        public void LogError(Exception ex, bool showErrorMessage = true)
        {
            LogManager.WriteMessage(ex, showErrorMessage);
        }
    }
}
