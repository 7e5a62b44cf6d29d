/*
 * Delegate that releases a platform path pointer and returns nothing.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASFileSysReleasePlatformPathProc(IntPtr platformPath);
}
