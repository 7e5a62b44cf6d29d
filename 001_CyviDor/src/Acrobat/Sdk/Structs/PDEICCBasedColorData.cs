/*
 * ICC-based color data: size, stream pointer, component count, alternate space pointer.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEICCBasedColorData
    {
        public uint size;
        public IntPtr iccstream;
        public uint nComps;
        public IntPtr altCs;
    }
}
