using System.Linq;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// size must hold the structure's byte size; the string buffers are fixed inline arrays, so
    /// their counts set that size.
    /// </summary>
    public struct ASPlatformPrinterSpecRec
    {
        public  uint size;                            /* size of this object in bytes */

        /// <summary>
        /// ByValTStr writes the name inline in 64 characters with the terminator, so longer names
        /// are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string    driverName;                   /* name of the printer driver (32-bit) */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string    printerName;                  /* name of the printer */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string    portName;                     /* where is it */

        public ushort createMetaFile;               /* Create a windows meta file using win32 GDI? */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string    metaFileName;               /* Temporary meta file name. */

        public int win16Hdc;                        /* HDC Passed from Acrobat,only for win16 , done in SUN ONLY for printing NON-PS printers*/

        public int hRes, vRes;                        /* Vertical and horizontal resolution in dpi for rastorizing */
        public int colorDepth;                        /* How many bits per pixel for rastorizing? */

        public ushort isPostScript;
        /// <summary>
        /// Wide names are inline arrays of exactly 221 UTF-16 units; the array must have that
        /// length or marshalling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 221, ArraySubType = UnmanagedType.U2)]
        public ushort[]    driverNameW;              /* name of the printer driver */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 221, ArraySubType = UnmanagedType.U2)]
        public ushort[]    printerNameW;             /* name of the printer */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 221, ArraySubType = UnmanagedType.U2)]
        public ushort[]    portNameW;                /* where is it */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260, ArraySubType = UnmanagedType.U2)]
        public ushort[]    metaFileNameW;              /* Temporary meta file name. */

    }
}
