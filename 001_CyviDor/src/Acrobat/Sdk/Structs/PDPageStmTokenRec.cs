/*
 * Page stream token: type, flags, an integer value, and a string value held in a 256-character
 * inline buffer with its length.
 */
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDPageStmTokenRec
    {
        public uint size;
        public int type;
        public uint flags;
        public int iVal;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string sVal;
        public uint sValLen;
    }
}
