/*
 * Page-drawing parameters: destination and update rectangles, matrix and buffer as native
 * pointers, a cancel callback with its data, color and smoothing settings, plus real-valued, ICC,
 * optional-content and device-N inputs.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDPageDrawMParams
    {
        public int size;
        public IntPtr destRect;
        public IntPtr updateRect;
        public IntPtr matrix;
        public IntPtr buffer;
        /// <summary>
        /// Marshalled as a function pointer, so the delegate must stay referenced for the whole
        /// draw.
        /// </summary>
        public ASCancelProc cancelProc;
        public IntPtr cancelProcData;
        public uint bufferSize;
        public ushort csAtom;
        public int bpc;
        public uint smoothFlags;
        public uint flags;
        public ushort bypassCopyPerm;
        public System.IntPtr asRealDestRect;
        public System.IntPtr asRealUpdateRect;
        public System.IntPtr asRealMatrix;
        public System.IntPtr iccProfile;
        public System.IntPtr renderIntent;
        public System.IntPtr clientOCContext;
        public byte deviceNColorSize;
        public System.IntPtr deviceNColorCount;
        public System.IntPtr deviceNColorInks;
    }
}
