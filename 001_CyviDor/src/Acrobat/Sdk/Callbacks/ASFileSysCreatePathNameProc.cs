/*
 * Delegate that builds a path from a spec type and spec pointer.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysCreatePathNameProc(ushort pathSpecType, IntPtr pathSpec, IntPtr mustBeZero);
}
