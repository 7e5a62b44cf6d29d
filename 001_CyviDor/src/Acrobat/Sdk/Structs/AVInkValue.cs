/*
 * Pairs a 16-bit inkName with a float value; default alignment puts the float at offset 4, so the
 * struct takes 8 bytes.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{ 
    public struct AVInkValue
    {
        public UInt16 inkName;

        public float value;
    }
}
