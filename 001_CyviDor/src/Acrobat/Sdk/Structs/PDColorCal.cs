/*
 * Embeds four PDChromaticity pairs inline and then three Int32 gamma values, giving 4 × 8 + 3 × 4
 * = 44 bytes.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDColorCal
    {
        public PDChromaticity whiteChrom;
        public PDChromaticity redChrom;
        public PDChromaticity greenChrom;
        public PDChromaticity blueChrom;

        public Int32 redGamma;
        public Int32 greenGamma;
        public Int32 blueGamma;
    }
}
