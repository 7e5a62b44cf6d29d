using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// Undo handler record; the host calls the callbacks by position.
    /// </summary>
    public struct AVUndoHandlerRec
    {
        public uint size; /* size != 0 means the struct is filled, specify the proper size */
        [MarshalAs(UnmanagedType.LPStr)]
        public string type; /* identifies which app owns the undo, only one handler per type is permitted */
        /// <summary>
        /// The same delegate type serves both undo and redo checks, and likewise for the title and
        /// execute callbacks below.
        /// </summary>
        public AVUndoVerifyProc VerifyUndo;
        public AVUndoExecuteProc Undo;
        public AVUndoVerifyProc VerifyRedo;
        public AVUndoExecuteProc Redo;
        public AVUndoGetTitleProc GetUndoTitle;
        public AVUndoGetTitleProc GetRedoTitle;
        /// <summary>
        /// Called when the host discards the undo record; free any client data here.
        /// </summary>
        public AVUndoReleaseProc Release;  
        public AVUndoBeginEndProc BeginUndoRedo;
        public AVUndoBeginEndProc EndUndoRedo;
    }
}
