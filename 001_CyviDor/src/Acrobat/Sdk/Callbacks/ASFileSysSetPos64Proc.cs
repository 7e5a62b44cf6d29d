/*
 * Delegate that moves a file's position to a 64-bit offset.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysSetPos64Proc(IntPtr f, ulong pos);
}
