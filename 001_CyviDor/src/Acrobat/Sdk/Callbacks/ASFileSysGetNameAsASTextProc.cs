/*
 * Delegate that writes a path's name into a text object, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetNameAsASTextProc(IntPtr pathName, IntPtr name);
}
