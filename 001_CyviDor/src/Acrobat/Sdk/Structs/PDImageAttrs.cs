/*
 * Image attributes: size, bit depth, mask and interpolate switches, a decode array, color-space
 * code and data, plus data length and component count.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDImageAttrs
    {
        public int width;
        public int height;
        public int bitsPerComponent;
        public ushort imageMask;
        public ushort interpolate;
        public ushort haveDecode;
        /// <summary>
        /// Eight inline 32-bit slots read alongside haveDecode; a default instance leaves the array
        /// null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.I4)]
        public Int32[] decode;
        public ushort colorSpaceName;
        public ushort isIndexed;
        public int hiVal;
        public OPAQUE_64_BITS colorSpace;
        public int dataLen;
        public int comps;
    }
}
