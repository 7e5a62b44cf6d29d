/*
 * Delegate that moves a procedure stream to a new 64-bit position.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASProcStmSeekProc(ulong newPos, IntPtr clientData);
}
