/*
 * Handler record of three callback delegates plus a file-system pointer; each delegate is
 * marshalled as a function pointer and must stay referenced while native code may call it.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDFileSpecHandlerRec
    {
        public uint size;
        public PDFileSpecNewFromASPathProc NewFromASPath;
        public PDFileSpecAcquireASPathProc AcquireASPath;
        public PDLaunchActionProc LaunchAction;
        public System.IntPtr fileSys;
    }
}
