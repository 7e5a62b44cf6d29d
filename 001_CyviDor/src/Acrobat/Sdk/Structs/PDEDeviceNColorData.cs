/*
 * Holds a size, a names pointer, a uint nNames, an alt pointer and an inline tintTransform.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEDeviceNColorData
    {
        public uint size;
        public IntPtr names;
        public uint nNames;
        public IntPtr alt;
        public OPAQUE_64_BITS tintTransform;
    }
}
