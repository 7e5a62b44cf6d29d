/*
 * Three floats giving one XYZ color, embedded as white and black points by the calibration
 * records.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEXYZColorFlt
    {
        public float x;
        public float y;
        public float z;
    }
}
