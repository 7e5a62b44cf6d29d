/*
 * Holds a time span as six unsigned 32-bit counts in sequential layout, 24 bytes in all.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct ASCalendarTimeSpanRec
    {
        public UInt32 Year;
        public UInt32 Month;
        public UInt32 Day;
        public UInt32 Hour;
        public UInt32 Minute;
        public UInt32 Second;
    }
}
