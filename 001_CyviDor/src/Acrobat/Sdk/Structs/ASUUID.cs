namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// The node field marshals as six raw bytes inline, zero bytes included.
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
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public byte[] node;					  /* the name of the node */
  }
}
