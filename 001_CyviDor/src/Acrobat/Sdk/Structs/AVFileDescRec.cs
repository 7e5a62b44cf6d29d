/*
 * An inline 32-character extension buffer followed by two 32-bit values; with the default ANSI
 * charset the record is 32 + 4 + 4 = 40 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using System.Runtime.InteropServices;
  
  public struct AVFileDescRec
  {
    /// <summary>
    /// ByValTStr truncates a longer string to fit this fixed buffer and keeps room for its
    /// terminating null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string extension;		/* pairs of extension/type */
    public uint macFileType;
    public uint macFileCreator;
  }
}
