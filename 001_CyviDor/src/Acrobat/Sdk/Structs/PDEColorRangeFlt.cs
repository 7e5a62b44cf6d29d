/*
 * Holds a float min and a float max, 8 bytes in sequence.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEColorRangeFlt
    {
        public float min;
        public float max;
    }
}
