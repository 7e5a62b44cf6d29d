/*
 * Delegate that reports a file's current 64-bit position through a reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetPos64Proc(IntPtr f, ref ulong pos);
}
