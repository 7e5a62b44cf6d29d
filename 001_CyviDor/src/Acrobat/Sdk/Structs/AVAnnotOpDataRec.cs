namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// x and y are in PDF space. pageNum identifies the annotation's page.
  /// </summary>
  public struct AVAnnotOpDataRec 
  {
    public uint size;

    /// <summary>
    /// In PDF space
    /// </summary>
    public Int32 x;
    /// <summary>
    /// In PDF space
    /// </summary>
    public Int32 y;				  

    /// <summary>
    /// Opaque client pointer passed through unread.
    /// </summary>
    public IntPtr clientData;

    public Sdk.Enums.eAVAnnotOpReason reason;

    /// <summary>
    /// The page number of the annot
    /// </summary>
    public Int32 pageNum;
  }
}
