/*
 * Delegate that writes a path's text form, relative to another path, into a text object.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysDIPathFromPathExProc(IntPtr path, IntPtr relativeToThisPath, IntPtr diPathText);
}
