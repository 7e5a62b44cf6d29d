/*
 * Six float fields in declared order, taking 24 bytes when marshaled sequentially.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  public struct ASRealMatrix
  {
    public float a;
    public float b;
    public float c;
    public float d;
    public float tx;
    public float ty;
  }
}
