/*
 * Four Int32 edges laid out as left, top, right, bottom.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct RECT
    {
        public Int32 left;
        public Int32 top;
        public Int32 right;
        public Int32 bottom;
    }
}
