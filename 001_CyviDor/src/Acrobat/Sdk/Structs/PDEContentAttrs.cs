/*
 * Holds a flags word, eight inline Int32 cacheDevice entries and a formType, then bbox, matrix and
 * XUID embedded inline by value. A default instance leaves cacheDevice null, so the array has to
 * be allocated before its elements are set.
 */
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
	using ASInt32 = System.Int32;
	using ASFixed = System.Int32;

	public struct PDEContentAttrs
    {
        public uint flags;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.I4)]
        public ASInt32[] cacheDevice;
        public ASInt32 formType;
        public ASFixedRect bbox;
        public ASFixedMatrix matrix;
        public OPAQUE_64_BITS XUID;
    }
}
