/*
 * A size value, an OPAQUE_64_BITS block and two ushort codes, laid out in that sequence.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  public struct AVActionContextRec
  {
    public uint size;
    public OPAQUE_64_BITS co;
    public ushort asaType;
    public ushort asaKey;
  }
}
