/*
 * Delegate that copies a path's name into a buffer of maxLength, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetNameProc(IntPtr pathName, IntPtr name, int maxLength);
}
