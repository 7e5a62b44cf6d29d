/*
 * Language selectors as 16-bit values 0, 1 and 2 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAppLanguageSelector : short
	{
		kAVAppLanguage_app,
		kAVAppLanguage_fallback,
		kAVAppLanguage_langpack
	}
}
