/*
 * Delegate for enumerating cabinet entries; the key arrives as an ANSI string, with a short type
 * and client data.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASCabEnumProc(IntPtr theCab, [MarshalAs(UnmanagedType.LPStr), In] string theKey, short itsType, IntPtr clientData);
}
