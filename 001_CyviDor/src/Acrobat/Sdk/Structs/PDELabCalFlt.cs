/*
 * Lab calibration: white and black XYZ points plus ranges for a and b.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDELabCalFlt
    {
        public PDEXYZColorFlt whitePoint;
        public PDEXYZColorFlt blackPoint;
        public PDEColorRangeFlt rangeA;
        public PDEColorRangeFlt rangeB;
    }
}
