/*
 * Delegate that turns an ANSI string path, relative to another path, into a path pointer.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysPathFromDIPathProc([MarshalAs(UnmanagedType.LPStr), In] string diPath, IntPtr relativeToThisPath);
}
