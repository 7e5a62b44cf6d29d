/*
 * Carries newPath and fileSys pointers, a progress monitor with its data, a cancel callback with
 * its data, and a trailing 16-bit saveChanges field.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDDocCopyParamsRec
    {
        public uint size;
        public IntPtr newPath;
        public IntPtr fileSys;
        public IntPtr progMon;
        public IntPtr progMonData;
        public ASCancelProc cancelProc;
        public IntPtr cancelProcData;
        public UInt16 saveChanges;
    }
}
