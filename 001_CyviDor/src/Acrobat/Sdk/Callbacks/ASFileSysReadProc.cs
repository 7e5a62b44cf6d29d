/*
 * Delegate that reads count items of size bytes, reporting errors by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate uint ASFileSysReadProc(IntPtr ptr, uint size, uint count, IntPtr f, ref int pError);
}
