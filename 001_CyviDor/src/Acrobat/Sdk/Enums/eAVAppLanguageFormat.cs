/*
 * Language formats as 16-bit values 0, 1 and 2 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAppLanguageFormat : short
	{
		kAVAppLanguage_RFC1766,
		kAVAppLanguage_LCID,
		kAVAppLanguage_ISO4Char
	}
}
