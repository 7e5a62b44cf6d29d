/*
 * Delegate that deletes the file at a path, returning an int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysRemoveProc(IntPtr pathName);
}
