/*
 * Delegate that sets the type and creator codes for a path.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysSetTypeAndCreatorProc(IntPtr path, uint type, uint creator);
}
