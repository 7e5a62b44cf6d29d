/*
 * Lists a size and then eighteen window event callbacks as delegate fields, each marshalled as a
 * function pointer in declaration order. An unassigned delegate marshals as a null pointer, so a
 * handler can fill only the events it needs. Assigned delegates have to stay referenced from
 * managed code for as long as native code may call them, or the garbage collector can reclaim
 * them.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVWindowHandlerRec
    {
        public uint size;
        public AVWindowMouseDownProc MouseDown;
        public AVWindowWillCloseProc WillClose;
        public AVWindowDidCloseProc DidClose;
        public AVWindowDidActivateProc DidActivate;
        public AVWindowDidBecomeKeyProc DidBecomeKey;
        public AVWindowKeyDownProc KeyDown;
        public AVWindowWillResignKeyProc WillResignKey;
        public AVWindowWillDeactivateProc WillDeactivate;
        public AVWindowDrawProc Draw;
        public AVWindowWillBeResizedProc WillBeResized;
        public AVWindowPerformEditOpProc PerformEditOp;
        public AVWindowCanPerformEditOpProc CanPerformEditOp;
        public AVWindowAdjustCursorProc AdjustCursor;
        public AVWindowDidResizeProc DidResize;
        public AVWindowDestroyPlatformThingProc DestroyPlatformThing;
        public AVWindowDidMaximizeProc DidMaximize;
        public AVWindowDidCollapseProc DidCollapse;
        public AVWindowDidMoveProc DidMove;
    };
}
