/*
 * Delegate that aborts pending asynchronous work on a file handle, returning nothing.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysAsyncAbortProc(IntPtr f);
}
