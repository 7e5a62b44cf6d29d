/*
 * Script codes as a 32-bit int enum, since no base type is given, unlike the short enums around
 * it. Values are explicit and run 0 through 32 without gaps, plus kASDontKnowScript at -1; casting
 * any other int still compiles but yields a value that names no member.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASScript
	{
		kASRomanScript = 0,
		kASJapaneseScript = 1,
		kASTraditionalChineseScript = 2,
		kASKoreanScript = 3,
		kASArabicScript = 4,
		kASHebrewScript = 5,
		kASGreekScript = 6,
		kASCyrillicScript = 7,
		kASRightLeftScript = 8,
		kASDevanagariScript = 9,
		kASGurmukhiScript = 10,
		kASGujaratiScript = 11,
		kASOriyaScript = 12,
		kASBengaliScript = 13,
		kASTamilScript = 14,
		kASTeluguScript = 15,
		kASKannadaScript = 16,
		kASMalayalamScript = 17,
		kASSinhaleseScript = 18,
		kASBurmeseScript = 19,
		kASKhmerScript = 20,
		kASThaiScript = 21,
		kASLaotianScript = 22,
		kASGeorgianScript = 23,
		kASArmenianScript = 24,
		kASSimplifiedChineseScript = 25,
		kASTibetanScript = 26,
		kASMongolianScript = 27,
		kASGeezScript = 28,
		kASEastEuropeanRomanScript = 29,
		kASVietnameseScript = 30,
		kASExtendedArabicScript = 31,
		kASEUnicodeScript = 32,
		kASDontKnowScript = -1
	}
}
