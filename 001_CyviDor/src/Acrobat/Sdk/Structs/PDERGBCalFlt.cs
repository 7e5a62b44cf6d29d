/*
 * Calibrated-RGB parameters: white and black XYZ points, three channel gammas, and a matrix
 * marshalled inline as nine floats.
 */
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDERGBCalFlt
    {
        public PDEXYZColorFlt whitePoint;
        public PDEXYZColorFlt blackPoint;
        public float redGamma;
        public float greenGamma;
        public float blueGamma;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9, ArraySubType = UnmanagedType.R4)]
        public float[] matrix;
    }
}
