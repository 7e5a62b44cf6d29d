/*
 * Delegate that opens a path in a mode, returning the handle by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysOpenProc(IntPtr pathName, ushort mode, ref IntPtr fP);
}
