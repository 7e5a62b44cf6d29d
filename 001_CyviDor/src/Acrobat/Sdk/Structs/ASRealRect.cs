/*
 * Four float edges in left, top, right, bottom order, taking 16 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  public struct ASRealRect
  {
    public float left;
    public float top;
    public float right;
    public float bottom;
  }
}
