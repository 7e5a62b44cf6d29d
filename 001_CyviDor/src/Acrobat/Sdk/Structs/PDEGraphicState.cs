/*
 * Graphics-state record of a wasSetFlags word, fill and stroke color specs, a dash, integer line
 * settings, a render-intent code, a native pointer and a soft-mask matrix, laid out in declaration
 * order.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEGraphicState
    {
        public uint wasSetFlags;
        public PDEColorSpec fillColorSpec;
        public PDEColorSpec strokeColorSpec;
        public PDEDash dash;
        public int lineWidth;
        public int miterLimit;
        public int flatness;
        public int lineCap;
        public int lineJoin;
        public ushort renderIntent;
        public IntPtr extGState;
        public ASFixedMatrix softMaskMatrix;
    }
}
