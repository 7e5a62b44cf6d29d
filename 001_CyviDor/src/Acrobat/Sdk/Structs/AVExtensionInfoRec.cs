namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Extension info. The string fields come back as ANSI pointers.
  /// </summary>
  public struct AVExtensionInfoRec 
  {
    /// <summary>
    /// the name of this extension
    /// </summary>
    public ushort asaName;

    /// <summary>
    /// is it loaded right now?
    /// </summary>
    public ushort bLoaded;

    /// <summary>
    /// is it certified?
    /// </summary>
    public ushort bCertified;

    public ushort nMajorVersion;
    public ushort nMinorVersion;

    /// <summary>
    /// representing the date this plugin was built
    /// (eg. "Sep 6 1997 ").
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string cDate;	// yyyymmdd format
    /// <summary>
    /// Path pointer owned by the viewer. The caller must not free it.
    /// </summary>
    public IntPtr aspFile;	// real path (not to be deleted by caller)

    // WebCapture calls this
    [MarshalAs(UnmanagedType.LPStr)]
    public string cDescription;	// need a few lines of code to look it up -- ugh (on Win).

    // WebCapture calls this; found in our AdobeLegal directory
    [MarshalAs(UnmanagedType.LPStr)]
    public string cLegal;	// need a few lines of code to look it up -- ugh

    // This is in the property list
    [MarshalAs(UnmanagedType.LPStr)]
    public string cDependencies;	// paren set of entries (wordsep by +), one each dependency

  }
}
