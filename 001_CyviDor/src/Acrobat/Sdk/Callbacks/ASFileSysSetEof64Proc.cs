/*
 * Delegate that sets a file's end to a 64-bit position.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysSetEof64Proc(IntPtr f, ulong pos);
}
