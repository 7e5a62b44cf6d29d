/*
 * Holds numFilters and exactly one inline PDEFilterSpec; the marshaller copies only that single
 * element, whatever numFilters says.
 */
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{ 
    public struct PDEFilterArray
    {
        public int numFilters;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
        public PDEFilterSpec[] spec;
    }
}
