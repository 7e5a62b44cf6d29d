/*
 * A size followed by eleven delegate fields, each marshaled as a function pointer and a null
 * delegate as a null pointer. With 4 bytes of padding after size, the record is 4 + 4 + 88 = 96
 * bytes in a 64-bit process and 4 + 44 = 48 in a 32-bit one.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using Callbacks;
  
  public struct AVActionHandlerProcsRec
  {
    public uint size;
    public AVActionPerformProc Perform;
    public AVActionDoPropertiesProc DoProperties;
    public AVActionFillActionDictProc FillActionDict;
    public AVActionGetInstructionsProc GetInstructions;
    public AVActionGetButtonTextProc GetButtonText;
    public AVActionGetStringOneTextProc GetStringOneText;
    public AVActionGetStringTwoTextProc GetStringTwoText;
    public AVActionCopyProc Copy;
    public AVActionPerformExProc PerformEx;
    public AVActionDoPropertiesExProc DoPropertiesEx;
    public AVActionGetDetailsProc GetDetails;
  }
}
