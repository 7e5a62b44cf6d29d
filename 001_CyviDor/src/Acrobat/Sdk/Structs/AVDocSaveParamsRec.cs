namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// filterID goes out as an ANSI string pointer.
  /// </summary>
  public struct AVDocSaveParamsRec
  {
    public uint size;
    public ushort useSaveDialog;        /* pop the Save As dialog ASAP? */
    public ushort dontAllowConversions; /* normally restrict to aPDF? */
    [MarshalAs(UnmanagedType.LPStr)]
    public string filterID;        /* 'PDF ' for Acrobat save */
    public ushort useDefaults;          /* save w/ last used file stream, specs, viewDef? */
  }
}
