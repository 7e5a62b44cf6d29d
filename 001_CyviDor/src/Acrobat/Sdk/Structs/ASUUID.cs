namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// The node field marshals as an inline six-character buffer, so longer strings are truncated to
  /// fit.
  /// </summary>
  public struct ASUUID
  {
    public uint timeLow;			
    public ushort timeMid;			 
    public ushort timeHiAndVersion;	 
    public byte clockSeqHiAndReserved;
    public byte clockSeqLow;		 
    /// <summary>
    /// Used to pass the node contained in ASUUID structure around.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
    public string node;					  /* the name of the node */
  }
}
