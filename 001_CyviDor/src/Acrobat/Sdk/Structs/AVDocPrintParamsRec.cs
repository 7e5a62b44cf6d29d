namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Print parameter block. firstPage and lastPage are one-based, so 1 to 1 prints only the first
  /// page.
  /// </summary>
  public struct AVDocPrintParamsRec
  {
    public uint size;          /* size of this structure */

    /// <summary>
    /// restart the printing?
    /// </summary>
    public ushort interactive;
    /// <summary>
    /// Nonzero values count as true.
    /// </summary>
    public ushort cancelDialog;
    public Int32 firstPage;      /* one-based */
    public Int32 lastPage;       /* one-based */
    /// <summary>
    /// Only 0, 1 or 2 are listed as allowed values.
    /// </summary>
    public Int32 psLevel;        /* 0 (none), 1 or 2 */
    /// <summary>
    /// use pictImage or jpgImage operator
    /// </summary>
    public ushort binaryOK;           // use pictImage or jpgImage operator
    public ushort shrinkToFit;        /* shrink pages to fit on printed medium? */
    /// <summary>
    /// print to a file on disk?
    /// </summary>
    public ushort fileSysName;        /* print to a file on disk? */
    /// <summary>
    /// Raw pointer to a char buffer. The caller keeps it alive during printing.
    /// </summary>
    public IntPtr filePathName;    /* name of file for printing (char *) */
    public IntPtr printerSpec;     // printer name. Can be CGPrintingPort herein. 

    /// <summary>
    /// embedded and embeddedRect are used together.
    /// </summary>
    public ushort embedded;           
    public AVRect embeddedRect;	
    // the above three fields are used by VPPLib and CGPdfPrintPage
    public ushort emitToPrinter;
    public ushort emitToFile;
    public ushort doColorSeparations;
    public short emitFileOption;
    public short emitFontOption;
    /// <summary>
    /// Assign the whole bit set rather than OR-ing bits into the old value.
    /// </summary>
    public uint emitFlags;           // set the bits required (not with an |= but an assign)
    /// <summary>
    /// Points to numRanges range records. The count must match the array.
    /// </summary>
    public IntPtr ranges;              // ptr to arr of AVDocPrintRangeRec. VERY important so doesn't emit the whole document!
    public Int16 numRanges;

    /// <summary>
    /// emit TrueType fonts as type 42
    /// </summary>
    public ushort TTasT42;

    public ushort printAsImage;                          
    public ushort printerHasFarEastFonts;
    public ushort reverse;             // (unused in Acro code)
    /// <summary>
    /// which print range? (PRT_ALL, PRT_RANGE, PRT_SEL, etc)
    /// </summary>
    public Int32 pageSpec;       // which print range? (PRT_ALL, PRT_RANGE, PRT_SEL, etc)
    /// <summary>
    /// (0-100 percent opaque)
    /// </summary>
    public Int32 transparencyLevel;        /* (0-100 percent opaque) */

    /// <summary>
    /// Destination profile name (defaults to AVDContColorXDestProfile pref).
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string destProfile;

    /// <summary>
    /// 0 selects the PDF page size.
    /// </summary>
    public short pageSize;
    // page size to image to (0 = PDF page size, component 1 = index is used)

    // VPP addition, default NULL
    public IntPtr tileData;
    public IntPtr rasterData;
    // new for Pegasus
    public IntPtr overrideData;
    // new for Pegasus
    public IntPtr selectRect;
    // when calling from process selection page range
    public IntPtr ocContext;
    /// <summary>
    /// Inline array of exactly 256 16-bit units. A managed array of any other length will not
    /// marshal.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U2)]
    public ushort[] userNote;

    /// <summary>
    /// indicates which of several policies to use in choosing the printer
    /// resolution when emitting images to the Postscript Level 3 printer driver.
    /// see AVDocPrintResPolicy.
    /// </summary>
    public short resPolicy;

    /// <summary>
    /// combine with AVDocPrintSkipFlags (AS_AUX_RUNTIME flag).
    /// </summary>
    public uint marksFlags;
    // added for marks

    public IntPtr nUpData;
    // added v401 for plugin
    /// <summary>
    /// see AVDocPrintMarksStyle.
    /// </summary>
    public Int32 marksStyle;

    /// <summary>
    /// Written by the viewer. Read it after the call.
    /// </summary>
    public ushort printDialogWasCancelled;

    public IntPtr parentWindow;
    /// <summary>
    /// Inline 256-character buffer, whereas ppdPath below is a pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string proofProfile;
    [MarshalAs(UnmanagedType.LPStr)]
    public string ppdPath;
    public IntPtr customMarksFileName;


    // added v600 for plugin
    /// <summary>
    /// default is 1
    /// </summary>
    public Int32 numCopies;

    /// <summary>
    /// one of e_PRINTER_DUPLEX_TYPE, valid values are:
    /// </summary>
    public short duplexType;

    /// <summary>
    /// The last field, so its offset depends on every field before it.
    /// </summary>
    public ushort saveToner;

  }
}
