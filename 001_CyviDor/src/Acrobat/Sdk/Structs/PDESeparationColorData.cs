/*
 * Separation color data: a ushort name code, an alternate space pointer and an opaque tint
 * transform.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDESeparationColorData
    {
        public uint size;
        public ushort name;
        public IntPtr alt;
        public OPAQUE_64_BITS tintTransform;
    }
}
