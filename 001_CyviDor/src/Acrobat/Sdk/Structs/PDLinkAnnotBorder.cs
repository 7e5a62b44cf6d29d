/*
 * Link border: corner radii, a width, and a dash array held inline in ten 32-bit slots with
 * dashArrayLen beside it.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDLinkAnnotBorder
    {
        public int hCornerRadius;
        public int vCornerRadius;
        public int width;
        public int dashArrayLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I4)]
        public Int32[] dashArray;
    }
}
