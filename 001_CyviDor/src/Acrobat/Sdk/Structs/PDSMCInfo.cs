/*
 * Marked-content info: an mcid, a direct-content switch and three opaque 64-bit handles.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDSMCInfo
    {
        public uint size;
        public Int32 mcid;
        public ushort directContent;
        public OPAQUE_64_BITS containingStm;
        public OPAQUE_64_BITS stmOwner;
        public OPAQUE_64_BITS page;
    }
}
