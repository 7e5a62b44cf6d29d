/*
 * Text kinds as ushort values 1 to 3; 0, the default, names no member.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum GCHTextType : ushort
	{
		kGCHTTipText = 1,
		kGCHTMiniText = 2,
		kGCHTLargeText = 3,
	}
}
