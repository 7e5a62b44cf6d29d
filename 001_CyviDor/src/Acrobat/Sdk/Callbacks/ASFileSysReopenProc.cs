/*
 * Delegate that reopens a file in a new mode, error by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysReopenProc(IntPtr f, ushort newMode, ref int error);
}
