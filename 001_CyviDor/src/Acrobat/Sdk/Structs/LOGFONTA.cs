/*
 * Lays out five Int32 fields, eight single-byte fields and a 32-character lfFaceName buffer. With
 * no CharSet given, the default is Ansi, so the name takes 32 bytes. A longer name is truncated to
 * 31 characters plus a terminator, giving 20 + 8 + 32 = 60 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct LOGFONTA
    {
        public Int32 lfHeight;
        public Int32 lfWidth;
        public Int32 lfEscapement;
        public Int32 lfOrientation;
        public Int32 lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String lfFaceName;
    }
}
