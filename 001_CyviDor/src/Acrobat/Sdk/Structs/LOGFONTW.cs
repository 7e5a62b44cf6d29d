/*
 * Matches LOGFONTA field for field, but CharSet.Unicode makes lfFaceName a buffer of UTF-16 code
 * units instead of single bytes. The struct is internal, so only this assembly marshals it.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
	using DWORD = System.UInt32;
	using LONG = System.Int32;

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct LOGFONTW
	{
		/// <summary>
		/// Declared as 32-bit fields, so the five numeric fields take 20 bytes.
		/// </summary>
		public LONG lfHeight;
		public LONG lfWidth;
		public LONG lfEscapement;
		public LONG lfOrientation;
		public LONG lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		/// <summary>
		/// With CharSet.Unicode this buffer is 64 bytes, so the struct totals 20 + 8 + 64 = 92
		/// bytes; names longer than 31 characters are truncated to leave room for the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}
}
