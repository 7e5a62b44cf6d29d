namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  
  /// <summary>
  /// Three 16-bit override settings follow the size field.
  /// </summary>
  public struct AVDocPrintOverrideDataRec
  {
    public uint size;         /* size of this structure */
    /// <summary>
    /// Chooses which separation is output when color override is active.
    /// </summary>
    public Int16 colorOverride;   /* select separation to output if colorOverride == AV_COLOROVERRIDE. Can use Asocs AOColorConvertToAOColorC */
    public Int16 usePrinterCRD;   /* default is AVComMD_idle; set to AVComMD_Work to eliminate the color space override (i.e. print image's colors not Printer's CRD colors */
    public Int16 useT1Conversion; /* set AVComMD_Work to convert type 3 fonts to type 1 */
  }
}
