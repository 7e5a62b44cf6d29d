/*
 * Delegate told that a byte range, by start and length, has arrived.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysRangeArrivedProc(int start, int length, IntPtr clientData);
}
