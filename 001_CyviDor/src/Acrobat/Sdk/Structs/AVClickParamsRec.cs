namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// clickNo counts repeated clicks at the same spot. For example, a triple click gives 3.
  /// </summary>
  public struct AVClickParamsRec
  {
    /// <summary>
    /// Size of this structure. Must be set to sizeof( AVClickParamsRec ). 
    /// (Can be used for versioning.)
    /// </summary>
    public uint size;

    /// <summary>
    /// PDF Page coordinate of click - x
    /// </summary>
    public Int32 xHit;

    /// <summary>
    /// PDF Page coordinate of click - y
    /// </summary>
    public Int32 yHit;

    /// <summary>
    /// Flags: reserved for future use. Must be set to AV_CLICK_NORMAL.
    /// </summary>
    public short flags;

    /// <summary>
    /// Number of sequential clicks at the same location.
    /// For example, this value will be 2 on a double click.
    /// </summary>
    public short clickNo;

    /// <summary>
    /// Type of the interactive plug-in tool that is currently active
    /// </summary>
    public ushort toolType;
  }
}
