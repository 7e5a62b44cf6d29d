/*
 * Embeds an AVRect and a RECT inline, interleaved with two opaque pointers, in declaration order.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVTransitionPortRec
    {
        public IntPtr reserved;
        public AVRect rect32;
        public IntPtr hDC;
        public RECT rect;
    }
}
