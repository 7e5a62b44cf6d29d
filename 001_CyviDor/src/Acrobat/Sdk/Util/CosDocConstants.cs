/*
 * Open, create and save option bits; three constants share value 1 across groups, so OR only
 * within one group, e.g. cosSaveFullSave | cosSaveCopy = 6.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class CosDocConstants
    {
        public const int kCosDocOpenDoRepair = 1;
        public const int cosDocCreateInfoDict = 1;
        public const int cosSaveGarbageCollect = 1;
        public const int cosSaveFullSave = 2;
        public const int cosSaveCopy = 4;
        public const int cosSaveBinaryOK = 8;
        public const int cosSaveConcealObjStreams = 16;
    }
}
