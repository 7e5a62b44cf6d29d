/*
 * Holds size and flags words, two opaque pointers and a headerString marshalled as a pointer to an
 * ANSI copy; a null string marshals as a null pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct CosDocOpenParamsRec
    {
        public uint size;
        public uint openFlags;
        public IntPtr fileSys;
        public IntPtr pathName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string headerString;
    }
}
