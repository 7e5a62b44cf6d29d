/*
 * Holds dashPhase and dashLen, then an inline block of eleven Int32 dashes that takes 44 bytes
 * whatever dashLen holds, 52 bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEDash
    {
        public Int32 dashPhase;
        public Int32 dashLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11, ArraySubType = UnmanagedType.I4)]
        public Int32[] dashes;
    }
}
