/*
 * Delegate that receives one native pointer and returns nothing, for releasing it.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASCabPointerDestroyProc(IntPtr ptr);
}
