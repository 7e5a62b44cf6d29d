namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Structure describing a destination location within a PDF file.
  /// </summary>
  public struct AVDestInfoRec
  {
    /// <summary>
    /// set to sizeof( AVDestInfoRec )
    /// </summary>
    public uint size;

    /// <summary>
    /// namedDest goes out as an ANSI string pointer, and nameLength should agree with its length.
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string namedDest;	/* page location - either named or page # */

    /// <summary>
    /// length of namedDest, if non-zero, for use by AVDOpenAtDestination
    /// </summary>
    public Int32 nameLength;
    /// <summary>
    /// Used when no named destination is given.
    /// </summary>
    public Int32 pageNum;
    /// <summary>
    /// Specifies how to fit destRect on the screen (i.e. XYZ, Fit, etc.)
    /// If 0, use the current zoom & page position
    /// </summary>
    public ushort fitType;
    /// <summary>
    /// Used if fitType is any of the "fitRect" styles.
    /// </summary>
    public ASFixedRect destRect;
    /// <summary>
    /// Zoom factor for XYZ fit. If 0, use current.
    /// </summary>
    public Int32 zoom;
  }
}
