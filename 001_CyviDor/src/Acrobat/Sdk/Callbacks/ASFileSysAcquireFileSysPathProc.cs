/*
 * Delegate that maps a path into another file system given by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysAcquireFileSysPathProc(IntPtr pathName, ref ASFileSysRec newFileSys);
}
