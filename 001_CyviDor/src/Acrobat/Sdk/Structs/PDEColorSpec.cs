/*
 * Pairs a space pointer with a PDEColorValue embedded inline by value.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEColorSpec
    {
        public System.IntPtr space;
        public PDEColorValue value;
    }
}
