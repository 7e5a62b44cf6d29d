namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Description of initial view geometry and doc windows.
  /// </summary>
  public struct AVDocViewDefRec
  {
    /// <summary>
    /// set to sizeof( AVDocViewDefRec )
    /// </summary>
    public uint size;

    /// <summary>
    /// Should this document window be in front?
    /// </summary>
    public ushort bringToFront;

    /// <summary>
    /// Gates the page-view fields that follow, down to pageViewBead.
    /// </summary>
    public ushort usePageViewInfo;

    /// <summary>
    /// eAVPageViewLayoutMode
    /// </summary>
    public Int16 pageViewLayoutMode;

    /// <summary>
    /// Optional
    /// </summary>
    public Int32 pageViewPageNum;
    public Sdk.Enums.eAVZoomType pageViewZoomType;
    public Int32 pageViewZoom;
    public Int32 pageViewX, pageViewY;
    public ushort pageViewStartThread;
    public Int32 pageViewThreadIndex;
    public OPAQUE_64_BITS pageViewBead;

    /// <summary>
    /// Gates the overview fields.
    /// </summary>
    public ushort useOverViewInfo;
    public Int16 overViewMode;
    public Int16 overViewPos;
    public Int32 overViewX, overViewY;

    /// <summary>
    /// Gates windowFrame and windowMaximized.
    /// </summary>
    public ushort useWindowInfo;
    public AVRect windowFrame;
    public ushort windowMaximized;
    [MarshalAs(UnmanagedType.LPStr)]
    public string unused2;
  }
}
