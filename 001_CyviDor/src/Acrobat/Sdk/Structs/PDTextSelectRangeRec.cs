/*
 * Start and end indexes plus offsets within them for a text selection.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDTextSelectRangeRec
    {
        public Int32 start;
        public Int32 end;
        public Int32 ofsStart;
        public Int32 ofsEnd;
    }
}
