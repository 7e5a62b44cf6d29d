/*
 * Delegate that returns a temporary path pointer derived from a given path.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysGetTempPathNameProc(IntPtr pathName);
}
