/*
 * Pairs a size with a single callbackProc delegate, marshalled as a function pointer.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDDocPreSaveInfoRec
    {
        public uint size;
        public CosObjSetCallbackFlagProc callbackProc;
    }
}
