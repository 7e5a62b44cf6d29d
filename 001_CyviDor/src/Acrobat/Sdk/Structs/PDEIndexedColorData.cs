/*
 * Indexed color data: a base space pointer, the highest index, and a lookup string with its
 * length.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEIndexedColorData
    {
        public uint size;
        public IntPtr baseCs;
        public ushort hival;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lookup;
        public uint lookupLen;
    }
}
