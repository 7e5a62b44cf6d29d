/*
 * Holds a size, a userData pointer and seven callbacks for type, copy, paste and destroy. Unset
 * callbacks marshal as null function pointers, and set ones must stay referenced while native code
 * can call them.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDActionHandlerRec
    {
        public uint size;
        public IntPtr userData;
        public PDActionHandlerGetTypeProc GetTypeProc;
        public PDActionHandlerCanCopyProc CanCopy;
        public PDActionHandlerCopyProc Copy;
        public PDActionHandlerCanPasteProc CanPaste;
        public PDActionHandlerPasteProc Paste;
        public PDActionHandlerDestroyDataProc DestroyData;
        public PDActionHandlerDestroyProc Destroy;
    }
}
