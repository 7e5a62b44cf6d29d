using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// Inserts pages srcFromPage through srcToPage of srcDoc after the given page of targetDoc.
    /// </summary>
    public struct PDDocInsertPagesParamsRec
    {
        public uint size;
        public IntPtr targetDoc;
        public Int32 insertAfterThisPage;
        public IntPtr srcDoc;
        public Int32 srcFromPage;
        public Int32 srcToPage;
        public ushort insertFlags;
        /// <summary>
        /// Greater than zero means error, less than zero means warning.
        /// </summary>
        public Int32 error; // fill in if statusMon param NULL; error if > 0, warning if < 0
    }
}
