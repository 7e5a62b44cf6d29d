namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// dataStm is optional. eColorFormat is stored as a 16-bit value.
  /// </summary>
  public struct AVIconDataRec
  {
    public IntPtr dataStm;		// AVStm [optional -- else uri]

    public short eColorFormat;	// eImageDataColor
  }
}
