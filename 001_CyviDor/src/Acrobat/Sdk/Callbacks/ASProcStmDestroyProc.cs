/*
 * Delegate that releases a procedure stream's client data, returning nothing.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASProcStmDestroyProc(IntPtr clientData);
}
