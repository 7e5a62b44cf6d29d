/*
 * Holds seven inline Int32 color entries (28 bytes) and then two pointers; on 64-bit, 4 padding
 * bytes precede colorObj2.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEColorValue
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7, ArraySubType = UnmanagedType.I4)]
        public Int32[] color;
        public IntPtr colorObj2;
        public IntPtr colorObj;
    }
}
