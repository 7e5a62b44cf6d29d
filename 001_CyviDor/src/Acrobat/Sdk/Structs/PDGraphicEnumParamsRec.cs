/*
 * Enumeration parameters held as a size word and four native pointers.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDGraphicEnumParamsRec
    {
        public uint size;
        public IntPtr clientOCContext;
        public IntPtr usedOCContext;
        public IntPtr mon;
        public IntPtr monObj;
    }
}
