/*
 * Delegate that returns a path's text form relative to another path.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysDiPathFromPathProc(IntPtr path, IntPtr relativeToThisPath);
}
