/*
 * Delegate for enumerating a read-only cabinet; the key arrives as an ANSI string, with a short
 * type and client data, and it returns a ushort.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASConstCabEnumProc(IntPtr theCab, [MarshalAs(UnmanagedType.LPStr), In] string theKey, short itsType, IntPtr clientData);
}
