/*
 * Delegate that reports a file's 64-bit end position through a reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetEof64Proc(IntPtr f, ref ulong pos);
}
