namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// overlap is in points and applies to both axes.
  /// </summary>
  public struct AVDocPrintTileDataRec
  {
    /// <summary>
    /// The size of this structure: The caller should set this to sizeof(AVDocPrintTileDataRec).
    /// </summary>
    public uint size;

    /// <summary>
    /// The overlap amount used for calculating the number
    /// of tiles.  This parameter is the same as the OverlapPoints
    /// parameter used in VPP and specifies the overlap in points for
    /// both X- and Y-axis. The units to this parameter must be in points.
    /// </summary>
    public uint overlap;

    /// <summary>
    /// The scale percentage used for calculating the number
    /// of tiles.  This parameter is the same as the ScalePercent
    /// parameter used in VPP.
    /// </summary>
    public Int32 scale;

    /// <summary>
    /// PostScript telemarks used.
    /// </summary>
    public ushort label;

    /// <summary>
    /// VPP mark-up used.  See AVDocPrintTileMarkType.
    /// </summary>
    public short markType;
  }
}
