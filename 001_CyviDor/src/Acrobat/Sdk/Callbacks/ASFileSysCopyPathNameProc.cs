/*
 * Delegate that returns a new path pointer copied from the one given.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysCopyPathNameProc(IntPtr pathName);
}
