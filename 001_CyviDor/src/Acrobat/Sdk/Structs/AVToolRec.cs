/*
 * Describes a tool as a size followed by a fixed sequence of callback delegates, a cursor ID and
 * two opaque data pointers. Field order defines the marshalled layout, so moving or inserting a
 * field shifts which slot every later callback occupies. Older and newer click, cursor and label
 * callbacks sit side by side. Each delegate marshals as a function pointer and must stay
 * referenced from managed code while native code may still call it.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVToolRec
    {
        public uint size;
        public ActivateProcType Activate;
        public DeactivateProcType Deactivate;
        public oldDoClickProcType oldDoClick;
        public oldAdjustCursorProcType oldAdjustCursor;
        public DoKeyDownProcType DoKeyDown;
        public GetTypeProcType GetTypeProc;
        public IsPersistentProcType IsPersistent;
        public Int32 cursorID;
        public AVComputeEnabledProc ComputeEnabled;
        public IntPtr computeEnabledData;
        public oldDoClickProcType oldDoRightClick;
        public DoLeaveProcType DoLeave;
        public GetSelectionServerProcType GetSelectionServer;
        /// <summary>
        /// DoClick and DoRightClick share DoClickProcType, and oldDoClick and oldDoRightClick share
        /// oldDoClickProcType, so one handler method can fill both slots of a pair.
        /// </summary>
        public DoClickProcType DoClick;
        public AdjustCursorProcType AdjustCursor;
        public DoClickProcType DoRightClick;
        public IntPtr clientData;
        public AVToolDestroyProc Destroy;
        public oldAVToolGetLabelProc oldGetLabel;
        public AVToolGetLabelIconProc GetLabelIcon;
        public HandleMouseWheelScrollProc HandleMouseWheel;
        public AVToolGetLabelProc GetLabel;
        public AVToolGetToolTipProc GetToolTip;
    }
}
