namespace CyviDor.Acrobat.Sdk.Structs
{
  using Callbacks;
  
  /// <summary>
  /// A size field followed by a single perform callback.
  /// </summary>
  public struct AVAuxDataHandlerRec
  {
    public uint size;		  /* Size of this structure. */
    public AVAuxDataPerformProc PerformProc; /* The AVAuxDataPerformProc function
					     * for the plug-in's AVAuxDataHandler.
					     */
  }
}
