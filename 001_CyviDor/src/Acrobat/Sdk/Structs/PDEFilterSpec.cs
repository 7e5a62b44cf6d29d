/*
 * Embeds two OPAQUE_64_BITS values inline, then a ushort name and an Int16 padding field.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEFilterSpec
    {
        public OPAQUE_64_BITS decodeParms;
        public OPAQUE_64_BITS encodeParms;
        public ushort name;
        public Int16 padding;
    }
}
