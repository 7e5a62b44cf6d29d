/*
 * Delegate that flushes the volume holding a path, returning int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysFlushVolumeProc(IntPtr pathName);
}
