/*
 * Delegate that returns the free space at a path as 32 bits.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate uint ASFileSysGetStorageFreeSpaceProc(IntPtr pathName);
}
