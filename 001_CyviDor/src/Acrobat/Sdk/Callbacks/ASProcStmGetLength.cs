/*
 * Delegate that returns a procedure stream's length as 64 bits.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ulong ASProcStmGetLength(IntPtr clientData);
}
