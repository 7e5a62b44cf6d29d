/*
 * Delegate reporting a finished file read: the requested offset and count, the bytes read, an
 * error code and client data.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileCompletionProc(IntPtr aFile, IntPtr p, int fileOffsetRequested, int countRequested, int nBytesRead, int error, IntPtr compProcClientData);
}
