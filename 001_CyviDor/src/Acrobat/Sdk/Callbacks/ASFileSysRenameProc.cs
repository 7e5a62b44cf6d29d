/*
 * Delegate that renames oldPath to newPath with the file handle by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysRenameProc(ref IntPtr f, IntPtr oldPath, IntPtr newPath);
}
