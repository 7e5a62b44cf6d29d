/*
 * Delegate that returns a URL form of a path as a pointer.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysURLFromPathProc(IntPtr path);
}
