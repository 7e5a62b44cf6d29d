/*
 * Delegate that advances folder iteration, filling properties and path by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASFileSysNextFolderItemProc(IntPtr folderIter, ref ASFileSysItemPropsRec props, ref IntPtr itemPath);
}
