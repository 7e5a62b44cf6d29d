/*
 * Lays out a size, thirteen callback delegates, two 16-bit flags and three more callbacks, all in
 * marshalled slot order. Unassigned delegates go out as null function pointers. Assigned delegates
 * must stay referenced while native code can call them.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVTransHandlerRec
    {
        public uint size;
        public AVTransHandlerGetTypeProc GetTypeProc;
        public AVTransHandlerExecuteProc Execute;
        public AVTransHandlerGetUINameProc GetUIName;
        public AVTransHandlerGetItemUINameProc GetItemUIName;
        public AVTransHandlerInitTransDictProc InitTransDict;
        public AVTransHandlerCompleteTransDictProc CompleteTransDict;
        public AVTransHandlerDoPropertiesProc DoProperties;
        public AVTransHandlerGetInstructionsProc GetInstructions;
        public AVTransHandlerGetButtonTextProc GetButtonText;
        public AVTransHandlerGetStringOneTextProc GetStringOneText;
        public AVTransHandlerGetStringTwoTextProc GetStringTwoText;
        public AVTransHandlerGetNameProc GetName;
        public AVTransHandlerGetItemNameProc GetItemName;
        /// <summary>
        /// The two UInt16 fields sit between pointer-sized slots. On 64-bit they take 4 bytes, and
        /// 4 padding bytes follow so GetItemDirectionUIName lands on an 8-byte boundary. On 32-bit
        /// no padding is needed.
        /// </summary>
        public UInt16 discludeFromRandom;
        public UInt16 discludeFromUI;
        public AVTransHandlerGetItemDirectionUINameProc GetItemDirectionUIName;
        public AVTransHandlerGetBiDirEnabledProc GetBiDirEnabled;
        public AVTransHandlerGetSmoothActionEnabledProc GetSmoothActionEnabled;
    }
}
