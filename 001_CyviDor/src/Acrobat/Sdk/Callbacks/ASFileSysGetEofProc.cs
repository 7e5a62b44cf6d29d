/*
 * Delegate that reports a file's 32-bit end position through a reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetEofProc(IntPtr f, ref uint pos);
}
