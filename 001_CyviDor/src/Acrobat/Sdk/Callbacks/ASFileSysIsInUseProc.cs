/*
 * Delegate that asks whether the file at a path is in use.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASFileSysIsInUseProc(IntPtr pathName);
}
