/*
 * Holds a size and six callbacks; decryption and encryption share one delegate type for streams
 * and another for strings, so only the slot position separates each pair.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDCryptFilterHandlerRec
    {
        public uint size;
        public PDCryptFilterAuthorizeProc Authorize;
        public PDCryptFilterGetDataProc GetData;
        public PDCryptFilterStreamProc DecryptStream;
        public PDCryptFilterStreamProc EncryptStream;
        public CosCryptStringProc DecryptString;
        public CosCryptStringProc EncryptString;
    }
}
