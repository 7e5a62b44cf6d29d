namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Callbacks;
  
  /// <summary>
  /// uniqueID is a fixed 256-character inline buffer. Here streamMimeTypes is a pointer, not an
  /// inline buffer.
  /// </summary>
  public struct AVConversionToPDFHandlerRec
  {
    /// <summary>
    /// This field is used by legacy plug-ins, it has been depricated and settings in this structure will be ignored.
    /// </summary>
    public AVFileFilterRec convFilter;	// deprecated from 5.0

    public uint size;				// Must be set to sizeof( AVConversionToPDFHandlerRec ).

    /// <summary>
    /// UTF8-encoded, null-terminated. Under Windows, can be something like "myplugin.dll/87/turnIntoPicture". 
    /// Must begin with name of plug-in [usually the plug-in path, but implementations of AVConversionGetToPDFHandler() can ignore the path if necessary]. 
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string uniqueID;			// unique ID for this conversion handler

    /// <summary>
    /// Set this to TRUE if the conversion is inexpensive.
    /// </summary>
    public ushort canDoSync;			// If TRUE, all conversions will appear in the Open dialog box

    /// <summary>
    /// Ignored for conversions returned via the AVConversionGetToPDFHandlerCallback callback.
    /// </summary>
    public Int16 priority;			// used for arbitration. See AVConversionFromPDFHandlerRec for priority values

    /// <summary>
    /// Deprecated from 5.0
    /// </summary>
    public AVConversionDefaultSettingsProc defaultSettings;
    /// <summary>
    /// Deprecated from 5.0
    /// </summary>
    public AVConversionParamDescProc parameterDescription;
    /// <summary>
    /// Deprecated from 5.0
    /// </summary>
    public AVConversionSettingsDialogProc settingsDialog;	
    /// <summary>
    /// Called to convert the entire document from some output format.
    /// </summary>
    public AVConversionConvertToPDFProc convert;

    /// <summary>
    /// Application-defined, pointer-sized data. Set by converter and passed to conversion procedures. 
    /// Lets Acrobat pass data between consecutive calls to conversion procedures.
    /// </summary>
    public IntPtr clientData;

    // These next fields are used for conversions from PDF to Stream types
    public IntPtr streamMimeTypes;		// (char *) Backslash-separated string of formats

    /// <summary>
    /// Meaningful only when streamMimeTypes gives no formats.
    /// </summary>
    public ushort numStreamMimeTypes;	// If you specify 0 for stream formats using the above field,
    // use this field to indicate how many formats you have.

    /// <summary>
    /// Conversion procedure for each stream (streamInfo installed under StreamType)
    /// </summary>
    public AVConversionConvertStreamToPDFProc convertStream;

    /// <summary>
    /// This entry used to be convertStructNode but is unnecessary here.
    /// </summary>
    public IntPtr reserved;		// Don't touch this -- unnecessary.
  }
}
