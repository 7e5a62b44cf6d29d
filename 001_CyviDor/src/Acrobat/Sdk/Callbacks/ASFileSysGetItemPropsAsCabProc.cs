/*
 * Delegate that writes a path's item properties into a cabinet, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetItemPropsAsCabProc(IntPtr pathName, IntPtr theCab);
}
