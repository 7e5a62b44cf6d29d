namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// This structure is deprecated beginning in Acrobat 5.0
  /// </summary>
  public struct AVFileFilterRec
  {
    /// <summary>
    /// Pointer to UTF-8 text. fileDescs points to numFileDescs records.
    /// </summary>
    public IntPtr filterDescription;	/* UTF8 */
    public IntPtr fileDescs;
    public ushort numFileDescs;
  }
}
