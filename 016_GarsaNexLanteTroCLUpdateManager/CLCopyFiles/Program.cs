using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace GarsaNex.LanteTro.CLCopyFiles
{
    /// <summary>
    /// Puts the downloaded updates in place. The update manager saves each product's update, a
    /// setup, in its folder as UpdatePDF.* or UpdateValid.*, and on closing starts this program
    /// from there, with administrative rights, once Acrobat is closed. Each setup is run in turn
    /// and removed when it succeeds; a failed one stays for the next time.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => f.Contains("UpdatePDF.") || f.Contains("UpdateValid.")))
            {
                using (Process setup = Process.Start(file))
                {
                    setup.WaitForExit();
                    if (setup.ExitCode == 0)
                        File.Delete(file);
                }
            }
        }
    }
}
