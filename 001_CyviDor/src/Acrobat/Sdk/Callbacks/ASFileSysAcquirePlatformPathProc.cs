/*
 * Delegate that fills a platform path by reference for a path type, returning int.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysAcquirePlatformPathProc(IntPtr path, ushort platformPathType, ref IntPtr platformPath);
}
