/*
 * Delegate that compares an open file with a path, may fill a new path pointer, and returns
 * ushort.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASFileSysIsSameFileProc(IntPtr f, IntPtr pathName, IntPtr newPathName);
}
