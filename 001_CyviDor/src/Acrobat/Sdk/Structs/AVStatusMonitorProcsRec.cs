/*
 * Lays out a leading size, then progMon, cancelProc and reportProc, each followed by its own
 * client-data pointer; the two delegates marshal as function pointers.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVStatusMonitorProcsRec
    {
        public uint size;
        public IntPtr progMon;
        public IntPtr progMonClientData;
        public ASCancelProc cancelProc;
        public IntPtr cancelProcClientData;
        public ASReportProc reportProc;
        public IntPtr reportProcClientData;
    }
}
