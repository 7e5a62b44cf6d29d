namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Callbacks;
  
  /// <summary>
  /// Parameter block for AVDOpenFromFile* and AVDOpenFromStream* routines.
  /// </summary>
  public struct AVDocOpenParamsRec
  {
    /// <summary>
    ///  If set, use the frame field.
    /// </summary>
    public uint size;

    /// <summary>
    /// Each use* flag gates the field that follows it. The viewer ignores a value when its flag is
    /// zero.
    /// </summary>
    public ushort useFrame;

    /// <summary>
    /// Window frame (Gets (subsumes?) view type size if specified.)
    /// </summary>
    public AVRect frame;

    /// <summary>
    /// If set, use the visible field.
    /// </summary>
    public ushort useVisible;

    /// <summary>
    /// Read only when useVisible is set.
    /// </summary>
    public ushort visible;

    /// <summary>
    /// If set, use the serverType field.
    /// </summary>
    public ushort useServerType;

    /// <summary>
    /// 4-char name of server type (if NULL, default Adobe PDF editor server is assumed).
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string serverType;

    /// <summary>
    /// Server creation data.
    /// </summary>
    public IntPtr serverCreationData;

    /// <summary>
    /// If set, use the sourceDoc field.
    /// </summary>
    public ushort useSourceDoc;

    /// <summary>
    /// Clone from this document.
    /// </summary>
    public IntPtr sourceDoc;

    /// <summary>
    /// If set, use the readOnly field.
    /// </summary>
    public ushort useReadOnly;

    /// <summary>
    /// Read only when useReadOnly is set.
    /// </summary>
    public ushort readOnly;

    /// <summary>
    /// If set, use the viewType field.
    /// </summary>
    public ushort useViewType;

    /// <summary>
    /// 4-char name of initial view type.
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string viewType;

    /// <summary>
    /// If set, use the viewDef field.
    /// </summary>
    public ushort useViewDef;

    /// <summary>
    /// Drawing geometry preferences.
    /// </summary>
    public IntPtr viewDef;

    /// <summary>
    /// If set, use the permReqProc field.
    /// </summary>
    public ushort usePermReqProc;

    /// <summary>
    /// Callback when encrypted stream reading is requested.
    /// </summary>
    public AVDocPermReqProc permReqProc;

    /// <summary>
    /// Opaque pointer passed as is. No use flag gates it.
    /// </summary>
    public IntPtr openActions;

    /// <summary>
    /// If set, suppress interactive dialogs.
    /// </summary>
    public ushort suppressDialogs;

    /// <summary>
    /// If set, use the collection preference field.
    /// </summary>
    public ushort useCollectionPref;

    /// <summary>
    /// Read only when useCollectionPref is set.
    /// </summary>
    public ushort collectionPref;

    /// <summary>
    /// If set, use the minimize window/tab field.
    /// </summary>
    public ushort useMinimize;

    /// <summary>
    /// If set to non-zero value, open document to view window frame minimized,
    /// or tab as inactive in Reader. By default documents will open maximized
    /// (plug-ins can also force them maximized regardless of this setting).
    /// AVDocOpenParams::useFrame should also be set alongside this field to
    /// avoid (after opening) the window/tab from snapping maximized.
    /// </summary>
    public ushort minimize;

    // openFlags added for version v708-002
    /// <summary>
    /// If set to true reader authenticates the document in protected view. Plugins should avoid calling this if possible.
    /// </summary>
    public ushort forceOpenProtectedView;

    /// <summary>
    /// Override the preference settings for launching attachments in prtected view
    /// </summary>
    public Sdk.Enums.AVDocForceOpenOption forceOpenOption;

    /// <summary>
    /// file status open flag, corresponds to ASFileOpenFlags.AS_FILE_OPEN_*
    /// </summary>
    public Sdk.Enums.AVDocOpenFlags openFlags;
  }
}
