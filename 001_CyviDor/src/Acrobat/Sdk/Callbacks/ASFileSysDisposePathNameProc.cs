/*
 * Delegate that releases a path name pointer and returns nothing.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysDisposePathNameProc(IntPtr pathName);
}
