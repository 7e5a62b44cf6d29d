/*
 * Holds a size, three opaque file pointers, an authProcEx callback paired with its client data, a
 * 16-bit doRepair and a uint restrictPerms.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDDocOpenParamsRec
    {
        public uint size;
        public IntPtr file;
        public IntPtr fileName;
        public IntPtr fileSys;
        public PDAuthProcEx authProcEx;
        public IntPtr authProcClientData;
        public UInt16 doRepair;
        public uint restrictPerms;
    }
}
