namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Linq;
  using Callbacks;
  
  /// <summary>
  /// Native handler record for a read-only procedure stream. Field order and types must match the
  /// native layout exactly, since the viewer reads it field by field.
  /// </summary>
  public struct ASProcStmRdExHandlerRec
  {
    /// <summary>
    /// Size of this structure. Must be set to sizeof(ASProcStmRdExHandlerRec).  (Can be used for versioning.)
    /// </summary>
    public uint size;

    /// <summary>
    /// Callback procedure for reading data from the stream
		/// Must not be NULL
    /// </summary>
    public ASStmProc readProc;

    /// <summary>
    /// Callback procedure for destroying stream-specific resources.If NULL, it will not be called.
    /// </summary>
    public ASProcStmDestroyProc destroyProc;

    /// <summary>
    /// Callback procedure for setting the file position.
    /// If NULL, it indicates the Procedure object is not seekable, so AcroSDK may treat it
    /// as it would an ASFile that is not seekable.
    /// </summary>
    public ASProcStmSeekProc seekProc;

    /// <summary>
    /// Callback procedure for getting the length of the stream.
    /// If NULL, the length is unknown.
    /// </summary>
    public ASProcStmGetLength getLengthProc;

    /// <summary>
    /// Buffer size: Any value 4095 or less is ignored and 4096 default is used.
    /// This buffer is just a filler for AS_PROCSTM_RDEX_SYNC mode.
    /// </summary>
    public uint bufSize;
  }
}
