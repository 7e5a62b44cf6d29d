/*
 * Nine signed 16-bit fields in declared order; with two-byte alignment there is no padding, so the
 * marshaled size is 9 × 2 = 18 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  public struct ASTimeRec
  {
    public Int16 year;
    public Int16 month;
    public Int16 date;
    public Int16 hour;
    public Int16 minute;
    public Int16 second;
    public Int16 millisecond;
    public Int16 day;
    public Int16 gmtOffset;
  }
}
