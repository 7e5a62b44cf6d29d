/*
 * Sequential-layout record of flags, ushort codes, a code page and native pointers; field order
 * sets its native layout.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEFontCreateFromSysFontParamsRec
    {
        public uint structSize;
        public uint flags;
        public ushort snapshotName;
        public IntPtr mmDesignVec;
        public int ctCodePage;
        public ushort encoding;
        public IntPtr cosDoc;
    }
}
