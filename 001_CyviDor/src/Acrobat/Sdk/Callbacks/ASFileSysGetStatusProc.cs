/*
 * Delegate that returns a file handle's status as an unsigned int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate uint ASFileSysGetStatusProc(IntPtr f);
}
