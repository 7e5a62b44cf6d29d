namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;

  /// <summary>
  /// On return, value holds the check-box state. Read it after the call, not before.
  /// </summary>
  public struct AVAlertCheckBoxInfo
  {
    /// <summary>
    /// Display the check box?
    /// </summary>
    public ushort show;
    /// <summary>
    /// Check-box title: Must be UTF-8.
    /// </summary>
    public IntPtr title;
    /// <summary>
    /// Check-box current setting after return
    /// </summary>
    public ushort value;
  }
}
