/*
 * Delegate that moves a file's position to a 32-bit offset.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysSetPosProc(IntPtr f, uint pos);
}
