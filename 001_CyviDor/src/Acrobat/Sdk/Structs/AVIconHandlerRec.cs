/*
 * Groups a size, an opaque clientData pointer and five callback delegates in declaration order;
 * each delegate field marshals as a native function pointer, null when unassigned.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVIconHandlerRec
    {
        public int size;
        public IntPtr clientData;
        public AVIconHandlerMeasureProc Measure;
        public AVIconHandlerOpenStmProc OpenStm;
        public AVIconHandlerGetFlagsProc GetFlags;
        public AVIconHandlerReleaseProc Release;
        public AVIconHandlerResizeProc Resize;
    }
}
