/*
 * Delegate that asks whether a file's end can be set to pos.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASFileSysCanSetEofProc(IntPtr f, uint pos);
}
