/*
 * Delegate that fills an item properties record for a path by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetItemPropsProc(IntPtr pathName, ref ASFileSysItemPropsRec props);
}
