/*
 * Delegate that flushes a file handle and returns an int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysFlushProc(IntPtr f);
}
