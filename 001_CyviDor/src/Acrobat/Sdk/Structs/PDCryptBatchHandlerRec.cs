/*
 * Lays out a size and eight batch callbacks, covering dialog, parameter description, auth data,
 * authorization, security data update and pre- and post-sequence hooks, in slot order. Unassigned
 * delegates marshal as null pointers. Assigned ones must remain referenced while native code may
 * call them.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
	public struct PDCryptBatchHandlerRec
    {
        public uint size;
        public PDCryptBatchShowDialogProc BatchShowDialog;
        public PDCryptBatchParamDescProc BatchParamDesc;
        public PDCryptBatchNewAuthDataProc BatchNewAuthData;
        public PDCryptBatchAuthorizeProc BatchAuthorize;
        public PDCryptBatchFreeAuthDataProc BatchFreeAuthData;
        public PDCryptBatchUpdateSecurityDataProc BatchUpdateSecurityData;
        public PDCryptBatchPreSequenceProc BatchPreSequence;
        public PDCryptBatchPostSequenceProc BatchPostSequence;
    }
}
