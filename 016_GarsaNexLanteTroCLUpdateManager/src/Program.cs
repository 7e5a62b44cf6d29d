using System;
using System.Windows;

namespace GarsaNex.LanteTro.CLUpdateManager
{
    /// <summary>
    /// Start of the update manager. The update checker passes: PDF error, Validator error, PDF is
    /// latest, Validator is latest, 32-bit process. The editor's "check updates now" passes only
    /// "true" (check now): the check runs first and then starts this program with its results.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Func<int, string> arg = i => args.Length > i ? args[i] : string.Empty;
            Func<int, bool> flag = i => { bool value; return bool.TryParse(arg(i), out value) && value; };
            new Application().Run(args.Length == 1 ? (Window)new CLUpdateChecker.CheckUpdatesProgressBar(flag(0))
                : new CLUpdateManagerView(arg(0), arg(1), flag(2), flag(3), args.Length > 4 ? flag(4) : !Environment.Is64BitProcess));
        }
    }
}
