using System.Windows;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.UI
{
    public class App : Application
    {
        public App()
        {
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            // The host process has no managed entry assembly, so the images the panels load by
            // relative URI resolve against this assembly's resources.
            ResourceAssembly = typeof(App).Assembly;
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps WPF from shutting the application down.
            e.Handled = true;
        }
    }
}
