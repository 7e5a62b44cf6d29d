/*
 * Text state: a font pointer, integer spacing, scale, leading, rise, size and render mode, and a
 * text matrix.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDTextState
    {
        public IntPtr font;
        public int charSpacing;
        public int wordSpacing;
        public int horizontalScale;
        public int leading;
        public int textRise;
        public int textSize;
        public int renderMode;
        public ASFixedMatrix textMatrix;
    }
}
