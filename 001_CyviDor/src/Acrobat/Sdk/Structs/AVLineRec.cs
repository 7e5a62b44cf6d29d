/*
 * Holds four int endpoint fields and an int width, then an unmanaged dashArray pointer and a
 * 16-bit arrayLen, in sequential order.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVLineRec
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
        public int width;
        public IntPtr dashArray;
        public Int16 arrayLen;
    }
}
