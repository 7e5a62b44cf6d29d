/*
 * Delegate that returns a pointer to a path's display string.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysDisplayStringFromPathProc(IntPtr path);
}
