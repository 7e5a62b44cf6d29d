/*
 * Delegate that starts folder iteration, filling item properties and path by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate IntPtr ASFileSysFirstFolderItemProc(IntPtr folderPath, ref ASFileSysItemPropsRec props, ref IntPtr itemPath);
}
