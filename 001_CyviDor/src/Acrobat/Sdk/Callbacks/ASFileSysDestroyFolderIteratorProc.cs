/*
 * Delegate that disposes of a folder iterator pointer, returning nothing.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysDestroyFolderIteratorProc(IntPtr folderIter);
}
