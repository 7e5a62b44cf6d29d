/*
 * Holds four int fields in left, top, right, bottom order (16 bytes); the Serializable attribute
 * permits runtime serialization.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    [Serializable]
    public struct AVRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
