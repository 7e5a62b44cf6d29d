/*
 * Pairs a window handle with a device-context handle as native pointers.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct WinPortRec
    {
        public IntPtr hWnd;
        public IntPtr hDC;
    }
}
