/*
 * Exposes stdcall entry points that a native host plugin calls to start, drive and stop a managed
 * component, and to check for updates. Init builds a second AppDomain rooted in a subfolder of the
 * current application base, creates a remote object there, and hands it the plugin extension
 * pointer. Unload tears that domain down and forces garbage collection. The two view-event exports
 * forward to `_service` only when it is non-null, and Init clears it before returning. The update
 * exports move the current base into another subfolder and run a progress window on an STA thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using GarsaNex.LanteTro.CLUpdateChecker;
using LoggerLibrary;
using RGiesecke.DllExport;
using DialogResult = System.Windows.Forms.DialogResult;

namespace GarsaNex.LanteTro.Validator.Loader
{
    public class UnmanagedExports
    {
        /// <summary>
        /// Creating this instance during static initialization is what registers the
        /// assembly-resolve and crash-logging handlers in the default domain.
        /// </summary>
        public static readonly UnmanagedExports Loader = new UnmanagedExports();

        private const string Product = "CommonLook PDF Validator";
        private const string ProductUiDll = "GarsaNex.LanteTro.Checker";
        private const string UpdateManager = "CommonLook Update Manager";
        /// <summary>
        /// Proxy to the object created in the secondary domain. Set during Init and nulled in both
        /// Init's finally block and Unload.
        /// </summary>
        private static IService _service;
        /// <summary>
        /// Owned here and unloaded by Unload, which also resets it so a repeated Unload skips the
        /// unload call.
        /// </summary>
        private static AppDomain _secondaryAppDomain;
        private static string _pluginSubFolder;

        [SuppressUnmanagedCodeSecurity]
        [DllImport("kernel32", SetLastError = false)]
        private static extern int SetUnhandledExceptionFilter(Callback cb);

        /// <summary>
        /// Matches the Win32 top-level exception filter signature; the pointer refers to the native
        /// exception record.
        /// </summary>
        private delegate uint Callback(IntPtr ptrToExceptionInfo);

        private UnmanagedExports()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ActionLogger.GetInstance.Log("Loader", nameof(UnmanagedExports), nameof(Init),
                "Crashing: " + (e.ExceptionObject as Exception)?.Message);
        }

        private static string PluginSubFolder
        {
            get
            {
                // Lazily caches the directory of the executing assembly. An empty or whitespace
                // value is treated as unset and computed again.
                if (string.IsNullOrWhiteSpace(_pluginSubFolder))
                    _pluginSubFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return _pluginSubFolder;
            }
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var dllName = args.Name.Split(',').FirstOrDefault() + ".dll";
            var filesInfo = new DirectoryInfo(PluginSubFolder).GetFiles().ToList();
            // Requires an exact, case-sensitive file-name match in the plugin folder. Returning
            // null lets the runtime report the load failure as usual.
            var dllInfo = filesInfo.FirstOrDefault(i => i.Name == dllName);
            if (dllInfo != null) return Assembly.LoadFrom(dllInfo.FullName);
            return null;
        }

        private static void SetAppDomainSetup()
        {
            // Appends the update subfolder name to the current application base, so the base
            // becomes "<base>\<update folder>".
            AppDomain.CurrentDomain.SetupInformation.ApplicationBase =
                System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, UpdateManager);
        }

        [DllExport("Init", CallingConvention.StdCall)]
        private static int Init(IntPtr pluginExtension, bool isProtectMode)
        {
            if (isProtectMode)
            {
                var result = MessageBox.Show(
                    "Adobe Acrobat's Protected mode has been detected, " +
                    "as a result, certain features will be limited.", Product,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                // A Cancel choice returns before any domain or service is created.
                if (result == DialogResult.Cancel) return 0;
            }

            try
            {
                // Returning 1 (EXCEPTION_EXECUTE_HANDLER) makes Windows run the handler and end
                // the process rather than show its default crash dialog.
                SetUnhandledExceptionFilter(n => {
                    return 1;
                });

                // Both the base and the probing path point at the product subfolder, so the
                // secondary domain loads its assemblies from there.
                var setup = new AppDomainSetup
                {
                    ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
                        Product),
                    PrivateBinPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
                        Product)
                };
                _secondaryAppDomain = AppDomain.CreateDomain("SecondaryAppDomain", new Evidence(AppDomain.CurrentDomain.Evidence), setup);
                // The type is looked up by the assembly name plus ".Loader" and comes back as a
                // cross-domain proxy cast to IService.
                _service = (IService) _secondaryAppDomain.CreateInstanceAndUnwrap(
                    ProductUiDll, ProductUiDll + ".Loader");
                _service.Load(pluginExtension);
            }
            catch (Exception e)
            {
                // Errors go through the service's own logger once it exists; before that, the user
                // sees a message box.
                if (_service != null) _service.LogError(e, true);
                else MessageBox.Show(e.Message, Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_service != null) GC.SuppressFinalize(_service);
                _service = null;
            }
            return 0;
        }

        [DllExport("Unload", CallingConvention.StdCall)]
        private static int Unload()
        {
            try
            {
                if (_secondaryAppDomain != null) AppDomain.Unload(_secondaryAppDomain);
                _secondaryAppDomain = null;
                _service = null;

                // Collect, wait for finalizers, then collect again through GetTotalMemory(true),
                // so objects finalized in the first pass are reclaimed too.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.GetTotalMemory(true);

                // Releases runtime-callable wrappers for COM objects that the current context no
                // longer uses.
                Marshal.CleanupUnusedObjectsInCurrentContext();
            }
            catch (Exception e)
            {
                if (_service != null) _service.LogError(e, true);
                else MessageBox.Show(e.Message, Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        [DllExport("SelectionChanged", CallingConvention.StdCall)]
        private static int SelectionChanged(IntPtr avPageView, int selectionPageNum, ASFixedRect asFixedRect)
        {
            try
            {
                // The null-conditional call turns the export into a no-op while no service is set.
                _service?.SelectionChanged(avPageView, selectionPageNum, asFixedRect);
            }
            catch (Exception e)
            {
                if (_service != null) _service.LogError(e, true);
                else MessageBox.Show(e.Message, Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        [DllExport("PageViewChanged", CallingConvention.StdCall)]
        private static int PageViewChanged(int changeFlags)
        {
            try
            {
                _service?.PageViewChanged(changeFlags);
            }
            catch (Exception e)
            {
                if (_service != null) _service.LogError(e, true);
                else MessageBox.Show(e.Message, Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }

        [DllExport("CheckUpdates", CallingConvention.StdCall)]
        public static int CheckUpdates(IntPtr pluginExtension)
        {
            SetUnhandledExceptionFilter(n =>
            {
                return 1;
            });
            // Runs on every call, so each call combines another subfolder onto the base it finds.
            SetAppDomainSetup();

            CheckUpdatesProgressBar window = null;
            try
            {
                // Windows Forms dialogs need an STA thread. ShowDialog runs its own message loop
                // until the window closes.
                var thread = new Thread(delegate () {
                    window = new CheckUpdatesProgressBar(true);
                    window.ShowDialog();
                })
                { ApartmentState = ApartmentState.STA };
                thread.Start();
                // Join blocks the host's calling thread until the dialog is dismissed. The outer
                // catch covers creating, starting and joining the thread.
                thread.Join();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, UpdateManager, MessageBoxButtons.OK, MessageBoxIcon.Error);
                window?.Close();
            }
            return 1;
        }

        [DllExport("AutomaticCheckUpdates", CallingConvention.StdCall)]
        public static int AutomaticCheckUpdates(IntPtr pluginExtension)
        {
            SetAppDomainSetup();

            CheckUpdatesProgressBar window = null;
            try
            {
                // Only the window is constructed here; no ShowDialog call is made on this thread.
                var thread = new Thread(delegate () {
                    try
                    {
                        window = new CheckUpdatesProgressBar(false);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, UpdateManager, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        window?.Close();
                    }
                })
                { IsBackground = true, ApartmentState = ApartmentState.STA };

                // Turns off the runtime's automatic cleanup of COM wrappers on this STA thread.
                thread.DisableComObjectEagerCleanup();
                thread.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, UpdateManager, MessageBoxButtons.OK, MessageBoxIcon.Error);
                window?.Close();
            }
            return 1;
        }
    }
}
