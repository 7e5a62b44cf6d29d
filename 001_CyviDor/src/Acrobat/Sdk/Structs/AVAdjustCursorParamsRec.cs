namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// Cursor-adjust parameters. The hit point comes first, then the tool type.
  /// </summary>
  public struct AVAdjustCursorParamsRec
  {
    /// <summary>
    /// Size of this structure. Must be set to sizeof( AVAdjustCursorParamsRec ). ( Can be used for versioning.)
    /// </summary>
    public uint size;

    /// <summary>
    /// Location of the cursor hotspot within the page view.
    /// </summary>
    public Int32 xHit;

    /// <summary>
    /// Cursor y value
    /// </summary>
    public Int32 yHit;

    /// <summary>
    /// Type of the interactive plug-in tool that is currently active
    /// </summary>
    public ushort toolType;
  }
}
