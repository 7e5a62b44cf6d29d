/*
 * Delegate that changes mode bits selected by modeMask, returning an unsigned int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate uint ASFileSysSetModeProc(IntPtr f, uint modeValue, uint modeMask);
}
