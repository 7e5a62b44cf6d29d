namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// cName marshals as a pointer to an ANSI string, so its buffer is allocated and freed by the
  /// marshaler for each call.
  /// </summary>
  public struct AVAnnotHandlerInfoRec
  {
    /// <summary>
    /// Size of this structure. Must be set to sizeof( AVAnnotHandlerInfoRec ). 
    /// (Can be used for versioning.)
    /// </summary>
    public uint size;

    [MarshalAs(UnmanagedType.LPStr)]
    public string cName;

    /// <summary>
    /// AVBitmap handle for the button image in a toolbar
    /// </summary>
    public IntPtr vBitmap;            
  }
}
