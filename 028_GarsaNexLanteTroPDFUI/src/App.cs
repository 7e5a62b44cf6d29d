using System.Windows;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.UI
{
    public class App : Application
    {
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps WPF from shutting the application down.
            e.Handled = true;
        }
    }
}
