/*
 * Delegate that returns a platform object for a path, chosen by a ushort.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysGetPlatformThingProc(IntPtr path, ushort thing);
}
