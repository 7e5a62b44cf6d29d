/*
 * Delegate that forces a file handle's data out, returning int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysHardFlushProc(IntPtr f);
}
