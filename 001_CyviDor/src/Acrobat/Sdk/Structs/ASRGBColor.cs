/*
 * Three unsigned 16-bit channel values, marshaled in declared order as 6 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  public struct ASRGBColor
  {
    public ushort red;
    public ushort green;
    public ushort blue;
  }
}
