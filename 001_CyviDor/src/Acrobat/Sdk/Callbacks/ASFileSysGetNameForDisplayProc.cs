/*
 * Delegate that writes a path's display name into a given object, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetNameForDisplayProc(IntPtr pathName, IntPtr nameForDisplay);
}
