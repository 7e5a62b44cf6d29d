namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  using Callbacks;
  
  /// <summary>
  /// Progress callbacks handed to the viewer. The delegates must stay referenced on the managed
  /// side for as long as the viewer may call them, or the collector can free them.
  /// </summary>
  public struct ASProgressMonitorRec
  {
    /// <summary>
    /// Size of the structure: The value must be always set to sizeof(ASProgressMonitorRec).
    /// Can be used for versioning.
    /// </summary>
    public uint size;

    /// <summary>
    /// Callback function to begin the operation
    /// This method will be called when the operation begins.
    /// Users can initialize all data related to the operation.
    /// </summary>
    public PMBeginOperationProc beginOperation;

    /// <summary>
    /// Callback function to end the operation
    /// This method will be invoked once the operation completes.
    /// Use this method to free resources allocated in PMBeginOperationProc.
    /// </summary>
    public PMEndOperationProc endOperation;

    /// <summary>
    /// Callback function to set the duration of the operation.
    /// In unknown durations, this method will be invoked
    /// with a large number indeterminate duration specification.
    /// This method is not used by plug-in programmers but is defined
    /// as a placeholder should Adobe choose to use it in the future.
    /// Plug-in programmers should set this function pointer to  NULL.
    /// </summary>
    public PMSetDurationProc setDuration;

    /// <summary>
    /// Callback function to set the current value of the operation.
    /// This method will be invoked when the value changes.
    /// Use this method to update the user interface or any other measure of operation progress.
    /// </summary>
    public PMSetCurrValueProc setCurrValue;

    /// <summary>
    /// Callback function to get the duration of the operation.
    /// This method is not used by plug-in programmers but is defined
    /// as a placeholder should Adobe choose to use it in the future.
    /// Plug-in programmers should set this function pointer to NULL.
    /// </summary>
    public PMGetDurationProc getDuration;

    /// <summary>
    /// Callback function to get the current value of the operation.
    /// This method is not used by plug-in programmers but is defined
    /// as a placeholder should Adobe choose to use it in the future.
    /// Plug-in programmers should set this function pointer to NULL.
    /// </summary>
    public PMGetCurrValueProc getCurrValue;

    /// <summary>
    /// Callback function to set the progress monitor's display text
    /// This method will be invoked when the display text is changed.
    /// Use this method to update the user interface
    /// or any other measure of the operation whose progress is being monitored.
    /// </summary>
    public PMSetTextProc setText;
  }
}
