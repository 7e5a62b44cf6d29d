/*
 * Delegate that removes the folder at a path, returning an int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysRemoveFolderProc(IntPtr path);
}
