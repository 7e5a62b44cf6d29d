/*
 * Delegate that sets a file's end to a 32-bit position.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysSetEofProc(IntPtr f, uint pos);
}
