/*
 * Platform font data held as a size word and four native pointers.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDSysFontPlatData
    {
        public uint size;
        public IntPtr lf;
        public IntPtr fontPath;
        public IntPtr afmPath;
        public IntPtr lfw;
    }
}
