/*
 * Bundles nine callback delegates, one per kind of graphic element or state event met during
 * enumeration; they are marshalled as function pointers, so each delegate must stay referenced for
 * as long as the enumeration runs.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDGraphicEnumMonitorRec
    {
        public uint size;
        public PDGraphicEnumTextProc EnumText;
        public PDGraphicEnumPathProc EnumPath;
        public PDGraphicEnumImageProc EnumImage;
        public PDGraphicEnumXObjectRefProc EnumXObjectRef;
        public PDGraphicEnumSaveProc EnumSave;
        public PDGraphicEnumRestoreProc EnumRestore;
        public PDGraphicEnumCharWidthProc EnumCharWidth;
        public PDGraphicEnumCacheDeviceProc EnumCacheDevice;
        public PDGraphicEnumXObjectRefMatrixProc EnumXObjectRefMatrix;
    }
}
