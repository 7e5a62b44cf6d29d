namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using Callbacks;
  
  /// <summary>
  /// Status monitor block. Both client-data pointers are passed through unread, and any callback
  /// left null is treated as absent.
  /// </summary>
  public struct ASStatusMonitorProcsRec
  {
    /// <summary>
    /// Size of the structure: the value must be always set to sizeof(ASStatusMonitorProcsRec)
    /// </summary>
    public uint size;

    /// <summary>
    /// Nested progress monitor
    /// nested progress monitor, if present, will be configured to show nested data
    /// and will generate nested PMSetCurrValue and
    /// PMSetText event notifications. The text display window in the progress
    /// monitor will be enlarged if the window is not really large enough.
    /// </summary>
    public IntPtr progMon;

    /// <summary>
    /// Progress monitor client's data
    /// this data wants to be passed to callback functions.
    /// </summary>
    public IntPtr progMonClientData;

    /// <summary>
    /// Callback function to query whether cancel has been invoked
    /// when asSMonCancelProc is called, it will call
    /// ASQueryCancelProc (cancelProc, cancelProcClientData)
    /// and return its return value for checking
    /// if cancel option is chosen.
    /// If it is NULL, cancel option will not be available.
    /// </summary>
    public ASCancelProc cancelProc;

    /// <summary>
    /// Client defined callback data to be passed to cancelProc callback function
    /// </summary>
    public IntPtr cancelProcClientData;

    /// <summary>
    /// Status reporting callback function  not used
    /// </summary>
    public ASReportProc reportProc;

    /// <summary>
    /// Status reporting callback function  not used
    /// </summary>
    public IntPtr reportProcClientData;
  }
}
