/*
 * Holds three uint fields and then hftProcs; on 64-bit, 4 padding bytes precede the pointer,
 * giving 24 bytes.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct HFTDataRec
    {
        public uint size;
        public uint numSelectors;
        public uint version;
        public IntPtr hftProcs;
    }
}
