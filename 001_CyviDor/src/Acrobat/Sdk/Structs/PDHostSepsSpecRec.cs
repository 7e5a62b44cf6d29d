/*
 * Separation output spec: PostScript level, many ushort switches, a destination profile name, the
 * plate pointer with its count, optional-content settings, and marks and trapping options, laid
 * out in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDHostSepsSpecRec
    {
        public uint size;
        public uint psLevel;
        /// <summary>
        /// These ushort switches share the width of the ASBool constants, so ASBool.TRUE and
        /// ASBool.FALSE fit them directly.
        /// </summary>
        public ushort binaryOK;
        public ushort emitAnnots;
        public ushort emitHalftones;
        public ushort emitTransferFuncs;
        public ushort emitSeparableImagesOnly;
        public ushort suppressCJKSubstitution;
        public short emitFontOption;
        public ushort TTasT42;
        public ushort printerHasFarEastFonts;
        public uint transparencyLevel;
        public ushort useCMYKWorkingColorspace;
        /// <summary>
        /// Marshalled as an inline 256-character buffer; longer strings are cut to fit along with
        /// the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string destProfile;
        public ushort convertToProcessUsingOPP;
        public uint numPlates;
        public IntPtr plates;
        public IntPtr ocContext;
        public ushort applyOCGPrintOverrides;
        public ushort negative;
        public short mirrorprint;
        public uint whichMarks;
        public ushort western;
        public ushort doInRipTrapping;
        public int marksStyle;
        public int trapType;
        public IntPtr customMarksPath;
    }
}
