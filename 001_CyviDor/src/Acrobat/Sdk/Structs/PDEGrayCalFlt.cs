/*
 * Calibrated-gray parameters: white and black XYZ points plus one gamma float.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEGrayCalFlt
    {
        public PDEXYZColorFlt whitePoint;
        public PDEXYZColorFlt blackPoint;
        public float gamma;
    }
}
