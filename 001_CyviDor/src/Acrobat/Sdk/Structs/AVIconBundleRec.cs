namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  public struct AVIconBundleRec
  {
    /// <summary>
    /// tag1 carries the required tag value noted below.
    /// </summary>
    public uint tag1;
    // Must be == 'AICN'
    public uint tag2;
    // Free tag
    public Int32 version;		// 1
    public IntPtr grayIcon;		// gray scale icon 24x24. Pass NULL if you don't have this icon.
    public IntPtr colorIcon;		// color icon 24x24. Pass NULL if you don't have this icon.
    // Don't need anybody else's data in order to define this bundle!
  }
}
