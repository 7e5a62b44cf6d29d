/*
 * Three thumbnail callbacks; as function pointers, each delegate must stay referenced while native
 * code may call it.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDThumbCreationServerRec
    {
        public uint size;
        public PDThumbCreationNotifyPageProc NotifyPage;
        public PDThumbCreationGetThumbDataProc GetThumbData;
        public PDThumbCreationDrawThumbProc DrawThumb;
    }
}
