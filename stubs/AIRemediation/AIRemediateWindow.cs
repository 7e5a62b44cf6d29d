// Plain stand-in for the AI remediation window that the editor loader shows before it opens a
// converted document. It converts nothing: showing it reports that on stderr and it closes at
// once, so the loader sees no converted document.
using System;

namespace AIRemediation
{
    public class AIRemediateWindow
    {
        public static AIRemediateWindow GetInstance { get; private set; }

        public AIRemediateViewModel ViewModel { get; } = new AIRemediateViewModel();

        public bool Topmost { get; set; }

        public AIRemediateWindow()
        {
            GetInstance = this;
        }

        public bool? ShowDialog()
        {
            Console.Error.WriteLine("AIRemediateWindow stand-in: no conversion service here; closed without a converted document");
            return false;
        }

        public void Close()
        {
        }
    }

    public class AIRemediateViewModel
    {
        public bool documentConverted;
    }
}
