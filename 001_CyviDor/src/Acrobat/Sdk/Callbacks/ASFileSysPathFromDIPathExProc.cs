/*
 * Delegate that turns a text path, relative to another path, into a path.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysPathFromDIPathExProc(IntPtr diPathText, IntPtr relativeToThisPath);
}
