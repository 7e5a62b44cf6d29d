/*
 * Carries save options: header and cryptData as pointers to ANSI string copies, a 32-bit
 * cryptDataLen and cryptVersion, and a monitor pointer with its client data.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct CosDocSaveParamsRec
    {
        public uint size;
        [MarshalAs(UnmanagedType.LPStr)]
        public string header;
        [MarshalAs(UnmanagedType.LPStr)]
        public string cryptData;
        public Int32 cryptDataLen;
        public IntPtr mon;
        public IntPtr monClientData;
        public Int32 cryptVersion;
    }
}
