/*
 * Unicode encodings as 16-bit values 0 to 4 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASUnicodeFormat : short
	{
		kUTF16BigEndian,
		kUTF16HostEndian,
		kUTF8,
		kUTF32BigEndian,
		kUTF32HostEndian
	}
}
