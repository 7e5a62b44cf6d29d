/*
 * Seven path callbacks, one per path operator; as function pointers, each delegate must stay
 * referenced while enumeration runs.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDPathEnumMonitorRec
    {
        public uint size;
        public PDPathMoveToProc MoveTo;
        public PDPathLineToProc LineTo;
        public PDPathCurveToProc CurveTo;
        public PDPathVCurveToProc VCurveTo;
        public PDPathYCurveToProc YCurveTo;
        public PDPathRectProc Rect;
        public PDPathClosePathProc ClosePath;
    }
}
