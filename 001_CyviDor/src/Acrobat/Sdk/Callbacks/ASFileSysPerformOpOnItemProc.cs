/*
 * Delegate that performs an ANSI-named operation on a path with a parameter pointer, returning an
 * int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysPerformOpOnItemProc(IntPtr pathName, [MarshalAs(UnmanagedType.LPStr), In] string op, IntPtr _params);
}
