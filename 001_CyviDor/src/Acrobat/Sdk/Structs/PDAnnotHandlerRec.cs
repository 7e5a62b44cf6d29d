/*
 * Lays out a size, a userData pointer and fifteen annotation callbacks as delegate fields in
 * marshalled slot order. Each delegate goes out as a function pointer, null when unassigned.
 * Marshalling copies only the function pointer, so the managed side must keep its own reference to
 * each delegate for as long as callbacks can arrive.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
	using ASUns16 = System.UInt16;
	using ASOpaqueValue = System.Int32;
	using ASBool = System.UInt16;
	using ASTFixed = System.Int32;
	using PDAnnot = System.Int32;
	using CosObj = System.Int32;

    public struct PDAnnotHandlerRec
    {
        public uint size;
        public IntPtr userData;
        public PDAnnotHandlerGetTypeProc GetTypeProc;
        public PDAnnotHandlerGetAnnotInfoProc GetAnnotInfo;
        public PDAnnotHandlerDeleteAnnotInfoProc DeleteAnnotInfo;
        /// <summary>
        /// WillExportAnnot, WillImportAnnot and WillPrintAnnot use PDDoc- and PDAnnot-prefixed
        /// delegate types rather than PDAnnotHandler ones; only their slot position ties them to
        /// this record.
        /// </summary>
        public PDDocWillExportAnnotProc WillExportAnnot;
        public PDDocWillImportAnnotProc WillImportAnnot;
        public PDAnnotWillPrintProc WillPrintAnnot;
        public PDAnnotHandlerGetAnnotInfoFlagsProc GetAnnotInfoFlags;
        public PDAnnotHandlerCanCopyProc CanCopy;
        public PDAnnotHandlerCopyProc Copy;
        public PDAnnotHandlerCanPasteProc CanPaste;
        public PDAnnotHandlerPasteProc Paste;
        public PDAnnotHandlerDestroyDataProc DestroyData;
        public PDAnnotHandlerDestroyProc Destroy;
        public PDAnnotHandlerGetHeelPointProc GetHeelPoint;
        public PDAnnotHandlerGetPrintAppearanceProc GetPrintAppearance;
    }
}
