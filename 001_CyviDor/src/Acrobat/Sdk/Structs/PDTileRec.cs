using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDTileRec
    {
        /// <summary>
        /// Fixed-point value where 65536 stands for 1.0.
        /// </summary>
        public uint overlap;
        public ushort center;
        public Int32 marksflags;
        public Int32 paperWidth;
        public Int32 paperHeight;
        /// <summary>
        /// Marshalled as ANSI string pointers; a null string passes a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string docTitle;
        [MarshalAs(UnmanagedType.LPStr)]
        public string docDate;
        [MarshalAs(UnmanagedType.LPStr)]
        public string docTime;
        /// <summary>
        /// Zero-based from the upper left; col runs 0 to numCols - 1 and row 0 to numRows - 1.
        /// </summary>
        public Int32 col; /* current col (upperleft 0) */
        public Int32 row; /* current row */
        public Int32 numCols; /* number of cols */
        public Int32 numRows; /* number of rows */
        /// <summary>
        /// Signed; negative x moves left and negative y moves up.
        /// </summary>
        public Int32 xOffset; /* x offset within tiled pages (negative means go left) */
        public Int32 yOffset; /* y offset within tiled pages (negative means go up) */
    }
}
