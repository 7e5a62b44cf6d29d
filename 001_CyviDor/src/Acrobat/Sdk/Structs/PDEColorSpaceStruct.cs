/*
 * Overlays eight IntPtr fields at offset 0, so the struct behaves as a union: writing any one of
 * them overwrites all the others. The whole struct is one pointer wide, 4 bytes on 32-bit and 8 on
 * 64-bit.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    [StructLayout(LayoutKind.Explicit)]
    public struct PDEColorSpaceStruct
	{
        [FieldOffset(0)]
        public IntPtr calGray;
        [FieldOffset(0)]
        public IntPtr calRGB;
        [FieldOffset(0)]
        public IntPtr lab;
        [FieldOffset(0)]
        public IntPtr icc;
        [FieldOffset(0)]
        public IntPtr indexed;
        [FieldOffset(0)]
        public IntPtr patternbase;
        [FieldOffset(0)]
        public IntPtr sep;
        [FieldOffset(0)]
        public IntPtr devn;
    }
}
