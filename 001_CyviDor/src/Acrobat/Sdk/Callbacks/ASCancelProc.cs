/*
 * Delegate that takes client data and returns a ushort cancel flag.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASCancelProc(IntPtr clientData);
}
