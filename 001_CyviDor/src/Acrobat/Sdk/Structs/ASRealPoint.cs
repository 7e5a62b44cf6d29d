/*
 * Two float coordinates, h before v, taking eight bytes in sequence.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  public struct ASRealPoint
  {
    public float h;         

    public float v;         
  }
}
