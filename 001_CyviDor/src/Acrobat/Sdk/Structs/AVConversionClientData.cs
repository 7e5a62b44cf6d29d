namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Callbacks;
  
  /// <summary>
  /// convFilter comes before size, so size is not the first field here, unlike most records in this
  /// set.
  /// </summary>
  public struct AVConversionClientData
  {
    public AVFileFilterRec convFilter;	  // deprecated from 5.0
    public uint size;					  // Must be set to sizeof( AVConversionClientData ).

    /// <summary>
    /// Unique ID for this conversion handler
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string uniqueID;      // UTF8

    /// <summary>
    /// Nonzero acts as true. Because this is 16 bits wide, it matches a two-byte native boolean.
    /// </summary>
    public ushort canDoSync;				// If TRUE, all conversions will appear in the Open dialog box
    public Int16 priority;			// 5.0 Conversion priority

    public AVConversionDefaultSettingsProc defaultSettings;   // deprecated from 5.0
    public AVConversionParamDescProc parameterDescription;    // deprecated from 5.0
    public AVConversionSettingsDialogProc settingsDialog;	// deprecated from 5.0
    public AVConversionConvertFromPDFProc convert;

    /// <summary>
    /// Application-defined, pointer-sized data. 
    /// Set by converter and passed to conversion procedures. 
    /// Use this for instance data if you need.
    /// </summary>
    public IntPtr clientData;

    /// <summary>
    /// IntPtr to string of 256 chars max: Normal backslash-separated ASCII strings.
    /// This array comes in as all zeros (see additionalType field).
    /// </summary>
    public IntPtr streamMimeTypes;

    /// <summary>
    /// If you specify 0 for stream formats using the above field, use this field to indicate how many formats you have.
    /// This field comes in as zero.
    /// </summary>
    public ushort numStreamMimeTypes;

    /// <summary>
    /// Conversion procedure for each stream
    /// </summary>
    public AVConversionConvertStreamFromPDFProc convertStream;

    /// <summary>
    /// Conversion procedure called if there's a structure structNode
    /// be derived from a site in the graph (like in the text case), it will be NULL if
    /// there are any associated streams.
    /// </summary>
    public AVConversionConvertStreamFromStructNodeProc convertStructNode;
  }
}
