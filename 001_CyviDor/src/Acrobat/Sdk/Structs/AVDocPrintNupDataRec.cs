namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// Pages per sheet is H times V. For example, H=2 and V=2 gives 4 pages on each sheet.
  /// </summary>
  public struct AVDocPrintNupDataRec
  {
    /// <summary>
    /// size of this structure: must be set to sizeof(AVDocPrintNupDataRec)
    /// </summary>
    public uint size;

    /// <summary>
    /// 1, 2, or 4 (only these are supported for driving on a Windows8 printer driver).
    /// The total number of pages per sheet = numPagesPerSheetH * numPagesPerSheetV.
    /// </summary>
    public Int32 numPagesPerSheetH;
    /// <summary>
    /// do
    /// </summary>
    public Int32 numPagesPerSheetV;

    /// <summary>
    /// one of AVDocPrintNupPageOrder
    /// </summary>
    public short pageOrder;

    /// <summary>
    /// (Unused, should be set to 0.)
    /// </summary>
    public ushort pageBorder;

    /// <summary>
    /// (Unused, must be set to 0.)
    /// </summary>
    public ushort autoRotate;

    /// <summary>
    /// one of AVDocPrintNupBookletBinding; (Unused, must be set to BR_NONE.)
    /// </summary>
    public short bookletBinding;

    /// <summary>
    /// (Unused, must be set to BD_NONE.)
    /// </summary>
    public short bookletDuplexMode;

    /// <summary>
    /// page range to print (Unused, currently can only print all pages.)
    /// </summary>
    public Int32 bookletSubsetFrom;
    /// <summary>
    /// do
    /// </summary>
    public Int32 bookletSubsetTo;
  }
}
