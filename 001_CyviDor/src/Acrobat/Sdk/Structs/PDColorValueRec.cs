/*
 * Holds a 16-bit space and four inline Int32 values; 2 padding bytes follow space, so the struct
 * is 2 + 2 + 16 = 20 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDColorValueRec
    {
        public Int16 space;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
        public Int32[] value;
    }
}
