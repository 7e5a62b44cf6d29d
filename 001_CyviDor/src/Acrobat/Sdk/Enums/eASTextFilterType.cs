/*
 * Filter kinds 0 to 6 by position in 16 bits, then explicit 1000 and -1, leaving 7 to 999 unnamed.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASTextFilterType : short
	{
		kASTextFilterIdentity,
		kASTextFilterLineEndings,
		kASTextFilterUpperCase,
		kASTextFilterXXXDebug,
		kASTextFilterUpperCaseDebug,
		kASTextFilterRemoveAmpersands,
		kASTextFilterNormalizeFullWidthASCIIVariants,
		kASTextFilterRsvd1 = 1000,
		kASTextFilterUnknown = -1
	}
}
