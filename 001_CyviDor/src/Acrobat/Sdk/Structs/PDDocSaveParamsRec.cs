/*
 * Carries save settings in marshalled order. First come flags, newPath and fileSys pointers, and
 * monitor, cancel, pre-save and offset entries, each followed by its client-data pointer. Then
 * come major and minor numbers, XMP packet options, a pre-write hook with its data, a second flags
 * word, a sub-file count and a 64-bit offset callback.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
	using CosObjSetCallbackFlagProcPtr = System.IntPtr;
	using ASBool = System.Boolean;

	public struct PDDocSaveParamsRec
    {
        public uint size;
        /// <summary>
        /// A short directly after the uint size, so 2 padding bytes follow before newPath lands on
        /// its aligned offset of 8.
        /// </summary>
        public short saveFlags;
        public IntPtr newPath;
        public IntPtr fileSys;
        public IntPtr mon;
        public IntPtr monClientData;
        public ASCancelProc cancelProc;
        public IntPtr cancelProcClientData;
        public PDDocPreSaveProc preSaveProc;
        public IntPtr preSaveProcClientData;
        public CosObjOffsetProc offsetProc;
        public IntPtr offsetProcClientData;
        public short major;
        public short minor;
        public UInt16 XMPPacketReadOnly;
        public Int32 XMPPacketPaddingBytes;
        public PDDocPreWriteProc preWriteProc;
        public IntPtr preWriteProcClientData;
        public uint saveFlags2;
        public UInt32 numSubFilesToCompact;
        public CosObjOffsetProc64 offsetProc64;
    }
}
