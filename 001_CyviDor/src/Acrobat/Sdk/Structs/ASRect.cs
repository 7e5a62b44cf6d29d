/*
 * Four signed 32-bit edges in the same order as ASRealRect, taking 16 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  public struct ASRect
  {
    public Int32 left;
    public Int32 top;
    public Int32 right;
    public Int32 bottom;
  }
}
