namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Appearance data block. Both object fields are opaque 64-bit values that the managed side
  /// passes through without reading.
  /// </summary>
  public struct AVAnnotAppearanceData
  {
    /// <summary>
    /// Size of this structure: Set to size of( AVAnnotAppearanceData ).  
    /// ( Can be used for versioning.)
    /// </summary>
    public uint size;

    /// <summary>
    /// estimate of memory size: In and out params
    /// </summary>
    public OPAQUE_64_BITS appearanceObject;

    /// <summary>
    /// Second opaque appearance object, used for the selected shape.
    /// </summary>
    public OPAQUE_64_BITS selectedShapeAppearanceObj;
  }
}
