/*
 * Delegate that clears pending multi-read requests on a file handle.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysClearOutstandingMReadsProc(IntPtr f);

}
