namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;

  /// <summary>
  /// The title is a raw pointer to UTF-8 bytes. The memory behind it must stay alive while the
  /// alert is shown.
  /// </summary>
  public struct AVAlertButtonInfo
  {
    /// <summary>
    /// Display this button?
    /// </summary>
    public ushort show;
    /// <summary>
    /// Button's title: Must be UTF-8.
    /// </summary>
    public IntPtr title;
  }
}
