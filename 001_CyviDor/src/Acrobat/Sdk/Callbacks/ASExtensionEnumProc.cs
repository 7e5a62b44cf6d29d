/*
 * Delegate called once per extension with client data, returning a ushort.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASExtensionEnumProc(IntPtr extension, IntPtr clientData);
}
