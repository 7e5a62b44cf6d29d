using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// Field order and widths must match the native record exactly, since the host reads it by
    /// position and checks size against its own layout.
    /// </summary>
    public struct AVOpenSaveDialogParamsRec
    {
        /// <summary>
        /// Set this to the marshalled size of the struct before the call, or the host may treat
        /// later fields as absent.
        /// </summary>
        public uint size; /* IN: sizeof(OpenSaveDialogParamsRec) */
        public uint flags; /* IN: AVOpenSaveDialogFlags */
        public IntPtr parentWindow; /* IN: handle to parent MDI window or NULL for main Acro window */
        public IntPtr windowTitle; /* IN: dialog's window title or NULL to use the AVAppGetLongName */
        public IntPtr actionButtonTitle; /* IN: open/export/save/etc. button title or NULL to use the dialog's default */
        public IntPtr cancelButtonTitle; /* IN: cancel button title or NULL to use the dialog's default */
        public IntPtr initialFileSys; /* IN: initial file system or NULL to use the dialog's default */
        public IntPtr initialPathName; /* IN: initial path or NULL to use the dialog's default */
        public IntPtr initialFileName; /* IN: initial filename or NULL to use the dialog's default */
        public IntPtr fileFilters; /* IN: C array of type AVOpenSaveFilterRec or NULL to use the dialog's default filters */
        /// <summary>
        /// Must equal the number of entries at fileFilters; a larger count makes the host read past
        /// the array.
        /// </summary>
        public UInt16 numFileFilters; /* IN: number of FileFilters or 0 to use the dialog's default filters */
        /// <summary>
        /// Delegates stored here must be kept referenced by managed code for as long as the dialog
        /// can call them, or the garbage collector may collect them.
        /// </summary>
        public AVOpenSaveDialogSettingsComputeEnabledProc settingsComputeEnabledProc; /* IN: optional, only used when (flags&avosSettingsPopupMenu) is TRUE */
        public AVOpenSaveDialogSettingsExecuteProc settingsExecuteProc; /* IN: optional, only used when (flags&avosSettingsPopupMenu) is TRUE */
        public IntPtr settingsProcData; /* IN: optional, only used when (flags&avosSettingsPopupMenu) is TRUE */
        public UInt16 showExportCheckbox; /* IN: applies when flags include avosFileNameEdit. Shows a checkbox for the user to decide whether to export the PDF comments. Default value is FALSE */
    }
}
