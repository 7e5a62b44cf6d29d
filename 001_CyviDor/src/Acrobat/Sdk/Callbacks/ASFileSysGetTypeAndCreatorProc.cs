/*
 * Delegate that fills a path's type and creator codes through references.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysGetTypeAndCreatorProc(IntPtr path, ref uint type, ref uint creator);
}
