/*
 * Four resource callbacks for fonts, XObjects, proc sets and color spaces; keep each delegate
 * referenced while native code calls it.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDResourceEnumMonitorRec
    {
        public uint size;
        public PDResourceEnumFontProc EnumFont;
        public PDResourceEnumXObjectProc EnumXObject;
        public PDResourceEnumProcSetProc EnumProcSet;
        public PDResourceEnumColorSpaceProc EnumColorSpace;
    }
}
