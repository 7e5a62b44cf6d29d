/*
 * Holds two Int32 fields, x then y, 8 bytes in sequence.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDChromaticity
    {
        public Int32 x;
        public Int32 y;
    }
}
