/*
 * Delegate that returns the parent path pointer of a given path.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysGetParentProc(IntPtr path);
}
