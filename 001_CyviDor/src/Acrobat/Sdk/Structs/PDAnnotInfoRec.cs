using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// Annotation information; nOperationFlags says which of the fields are valid.
    /// </summary>
    public struct PDAnnotInfoRec
    {
        public uint size;
        public uint nOperationFlags; // Indicates which info is valid
        [MarshalAs(UnmanagedType.LPStr)]
        public string cAuthor; // A string copied by PDFL
        [MarshalAs(UnmanagedType.LPStr)]
        public string cContents; // A string copied by PDFL
        [MarshalAs(UnmanagedType.LPStr)]
        public string cDate; // A string copied by PDFL
        public Int32 fxLayer;
    }
}
