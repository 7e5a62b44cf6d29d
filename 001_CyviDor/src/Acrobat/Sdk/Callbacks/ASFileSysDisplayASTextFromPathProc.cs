/*
 * Delegate that writes a path's display text into a text object, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysDisplayASTextFromPathProc(IntPtr path, IntPtr displayText);
}
