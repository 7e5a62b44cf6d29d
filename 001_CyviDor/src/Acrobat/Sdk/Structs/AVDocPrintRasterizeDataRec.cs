/*
 * A size followed by five 32-bit settings, of which only transparency is signed; the marshaled
 * record is 24 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  public struct AVDocPrintRasterizeDataRec
  {
    /// <summary>
    /// size of this structure
    /// </summary>
    public uint size;
    public uint flags;
    public Int32 transparency;
    public uint bitmapResolution;
    public uint gradientResolution;
    public uint printAsImageResolution;
  }
}
