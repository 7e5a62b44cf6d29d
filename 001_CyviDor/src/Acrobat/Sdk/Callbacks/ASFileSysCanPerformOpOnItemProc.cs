/*
 * Delegate that asks whether an ANSI-named operation applies to a path, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysCanPerformOpOnItemProc(IntPtr pathName, [MarshalAs(UnmanagedType.LPStr), In] string op);
}
