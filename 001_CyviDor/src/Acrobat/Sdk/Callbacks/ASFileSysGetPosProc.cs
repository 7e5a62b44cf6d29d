/*
 * Delegate that reports a file's current 32-bit position through a reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetPosProc(IntPtr f, ref uint pos);
}
