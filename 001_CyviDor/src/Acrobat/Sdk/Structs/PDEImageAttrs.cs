using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEImageAttrs
    {
        public uint flags;
        public int width;
        public int height;
        public int bitsPerComponent;
        /// <summary>
        /// Must hold exactly eight fixed-point values when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.I4)]
        public Int32[] decode; /* pointer to decode array or NULL if none */
        /// <summary>
        /// An atom; ASAtoms.ASAtomNull marks none.
        /// </summary>
        public ushort intent; /* the rendering intent for the image */
    }
}
