/*
 * Page graphics state: transformation matrix, fill and stroke colors with color-space codes, and
 * line and dash settings, all inline so the record marshals as one fixed block.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDGraphicState
    {
        public ASFixedMatrix ctm;
        /// <summary>
        /// Each color is four inline 32-bit slots; a default instance leaves these arrays null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
        public Int32[] fillColor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
        public Int32[] strokeColor;
        public ushort fillCSpace;
        public ushort strokeCSpace;
        public int flatness;
        public int lineCap;
        public int dashPhase;
        public int dashLen;
        /// <summary>
        /// Ten-slot inline dash buffer, paired with the dashLen count just above it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I4)]
        public Int32[] dashes;
        public int lineJoin;
        public int lineWidth;
        public int miterLimit;
    } 
}
