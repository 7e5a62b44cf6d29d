namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Callbacks;
  
  /// <summary>
  /// The deprecated convFilter is still embedded first and must stay in place, or every field after
  /// it shifts.
  /// </summary>
  public struct AVConversionFromPDFHandlerRec 
  {
    /// <summary>
    /// This field is used by legacy plug-ins, it has been depricated and settings in this structure will be ignored.
    /// </summary>
    public AVFileFilterRec convFilter;	// deprecated from 5.0
    /// <summary>
    /// Set this to the marshaled size of the whole struct, including the inline 256-character
    /// uniqueID string.
    /// </summary>
    public uint size;					// Must be set to sizeof( AVConversionFromPDFHandlerRec ).

    /// <summary>
    /// UTF8-encoded, null-terminated. Under Windows, can be something like "myplugin.dll/87/turnIntoPicture". 
    /// Must begin with name of plug-in [usually the plug-in path, but implementations of AVConversionGetFromPDFHandler() can ignore the path if necessary]. 
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string uniqueID;				// unique ID for this conversion handler

    /// <summary>
    /// Set this to TRUE if the conversion is inexpensive.
    /// </summary>
    public ushort canDoSync;				// If TRUE, all conversions will appear in the Open dialog box
    /// <summary>
    /// Ignored for conversions returned via the AVConversionGetFromPDFHandlerCallback callback.
    /// </summary>
    public Int16 priority;			//	used for arbitration. Normally one of the following:

    // Plugin types (3 categories):
    // 0x10000 ms | subtype ls      Newer
    // 0x01000 ms | subtype ls      Bundled
    // 0x00100 ms | subtype ls      3rd party (from Acrotray)
    //
    // Bundled & 3rd party native formats
    // 0x01001 ms | subtype ls - Native Adobe
    // 0x01002 ms | subtype ls - Native Other
    // 0x00101 ms | subtype ls - 3rd party Native Adobe
    // 0x00102 ms | subtype ls - 3rd party Native Other
    //
    //   0x0001F     NatAdobe + all non-specific plugins
    //   0x0000F     all non-specific plugins
    //   0x00008     NatOther + all non-specific plugins
    //   0x00007     not used - 3rd party native
    //   0x00006     3rd party Newer - MS
    //   0x00005     3rd party Bundled - MS
    //   0x00004     3rd party non-native
    //   0x00003     Newer non-specific
    //   0x00002     Bundled non-specific
    //   0x00001     Other non-native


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
    /// Called to convert the entire document to some output format.
    /// </summary>
    public AVConversionConvertFromPDFProc convert;

    /// <summary>
    /// Application-defined, pointer-sized data. Set by converter and passed to conversion procedures. 
    /// Lets Acrobat pass data between consecutive calls to conversion procedures. 
    /// </summary>
    public IntPtr clientData;

    // These next fields are used for conversions from PDF to Stream types
    /// <summary>
    /// Set to 0 if you aren't supporting stream conversions.
    /// </summary>
    [MarshalAs(UnmanagedType.LPStr)]
    public string streamMimeTypes;		// (char *) Backslash-separated string of formats

    /// <summary>
    /// If you specify 0 for stream formats using the above field, use this field to indicate how many formats you have.
    /// </summary>
    public short numStreamMimeTypes;

    /// <summary>
    /// Conversion procedure for each stream (streamInfo installed under StreamType)
    /// </summary>
    public AVConversionConvertStreamFromPDFProc convertStream;

    /// <summary>
    /// Conversion procedure for nodes (similar to structtype installed on the CSAtomPDElement graph)
    /// </summary>
    public AVConversionConvertStreamFromStructNodeProc convertStructNode;
  }
}
