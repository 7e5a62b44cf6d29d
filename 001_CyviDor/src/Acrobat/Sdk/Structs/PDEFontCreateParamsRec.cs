using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEFontCreateParamsRec
    {
        /// <summary>
        /// Points to unmanaged PDEFontAttrs; attrsSize must give that record's size.
        /// </summary>
        public IntPtr attrsP;
        public uint attrsSize;
        public int firstChar;
        public int lastChar;
        /// <summary>
        /// Unmanaged width array covering firstChar through lastChar, so it holds lastChar -
        /// firstChar + 1 entries.
        /// </summary>
        public IntPtr widthsP;
        public IntPtr encoding;
        public ushort encodingBaseName;
        public IntPtr fontStm;
        public int len1;
        public int len2;
        public int len3;
        /// <summary>
        /// Read dw only when this is ASBool.TRUE.
        /// </summary>
        public ushort hasDW; /* tells wether the field dw contains valid data or not */
        public int dw; /* default width for CID Fonts */
        public OPAQUE_64_BITS w; /* the "W" array for CIDFonts */
        /// <summary>
        /// Read dw2 only when this is ASBool.TRUE.
        /// </summary>
        public ushort hasDW2; /* tells wether the field dw2 contains valid data or not */
        /// <summary>
        /// Must hold exactly two elements; a shorter managed array fails when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.I4)]
        public Int32[] dw2; /* the default vertical metrics "DW2" for CID Fonts */
        public OPAQUE_64_BITS w2; /* the "W2" array for CIDFonts */
        /// <summary>
        /// Zero means no ToUnicode stream is supplied.
        /// </summary>
        public int toUnicodeLen; /* Length of stream that maps CIDs to unicode; 0 if no ToUnicode stream */
        public IntPtr toUnicodeStm;
        public IntPtr cidToGidMapStm;
        /// <summary>
        /// Marshalled as a pointer to an ANSI string; a null string passes a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string panoseNo;
        public OPAQUE_64_BITS fd;
        public IntPtr cidSetStm;
        public uint flags; /* private flags - synthesize font only */
        public IntPtr mmDesignVec; /* private, mostly used when synthesizing */
        public ushort sourceFontType; /* the original type of the font before it is synthesized */
    }
}
