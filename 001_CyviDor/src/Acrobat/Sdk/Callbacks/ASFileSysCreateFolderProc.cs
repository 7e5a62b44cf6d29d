/*
 * Delegate that creates a folder at the given path, returning an int status.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysCreateFolderProc(IntPtr path);
}
