/*
 * Holds a 16-bit offset and a 16-bit length, 4 bytes in total.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct HiliteEntry
    {
        public ushort offset;
        public ushort length;
    }
}
