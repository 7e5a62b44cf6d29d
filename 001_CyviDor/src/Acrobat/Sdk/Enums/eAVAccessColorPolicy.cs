/*
 * Color policies as 16-bit values 0 to 3 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAccessColorPolicy : short
	{
		kAVAccessUseDocumentColors,
		kAVAccessUseSystemColors,
		kAVAccessUsePreferenceColors,
		kAVAccessForceSystemColors
	}
}
