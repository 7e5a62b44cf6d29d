/*
 * Registers a type string and three selection callbacks; type marshals as a pointer to an ANSI
 * copy of the string, and each delegate as a function pointer.
 */
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVSimpleSelProcsRec
    {
        public uint size;
        [MarshalAs(UnmanagedType.LPStr)]        
        public string type;
        public AVSimpleSelHiliteProc hiliteProc;
        public AVSimpleSelDeHiliteProc deHiliteProc;
        public AVSimpleSelDataDestroyProc destroyProc;
    }
}
