namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  
  /// <summary>
  /// Separation print block. Its fields repeat a subset of the print parameters.
  /// </summary>
  public struct AVDocPrintSepsParamsRec
  {
    /// <summary>
    /// must be initialized to structure size
    /// </summary>
    public uint size;

   // extends AVDocPrintParams
    public IntPtr avDoc; 
    public Int32 firstPage;
    public Int32 lastPage;
    public ushort fileSysName;
    public IntPtr filePathName;
    /// <summary>
    /// Names single-file or multi-file output.
    /// </summary>
    public short emitFileOption;   // DDA_SINGLE or DDA_MULTIPLE if multiple files
    public uint emitFlags;                  // set the bits required (not with an |= but an assign)
    public short pageSize;                  // page size to image to (0 = PDF page size, component 1 = index is used)
    public IntPtr rasterData;                  // new for Pegasus
    public IntPtr overrideData;                  // new for Pegasus

    // New for 700, all attributes unique to Separations, in AVDocPrintSepsSpec
    public IntPtr sepsSpec;
    /// <summary>
    /// Chooses in-RIP or out-of-RIP markup.
    /// </summary>
    public ushort inRip;			// determines in or out of RIP markup for output intent colors
    public Int32 trapType;		// specify in/out RIP trapping type
    public IntPtr printerSpec;	// used for color conversion from printer ICC profile to output intent profile
  }
}
