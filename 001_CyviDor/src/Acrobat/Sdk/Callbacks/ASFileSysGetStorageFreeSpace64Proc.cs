/*
 * Delegate that returns the free space at a path as 64 bits.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ulong ASFileSysGetStorageFreeSpace64Proc(IntPtr pathName);
}
