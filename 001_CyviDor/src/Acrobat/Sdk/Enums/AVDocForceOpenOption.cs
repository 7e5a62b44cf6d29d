/*
 * Three force-open choices as 16-bit values 0, 1 and 2 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum AVDocForceOpenOption : ushort
	{
		kDoNotForce,
		kForceOpenInProtectedView,
		kForceOpenAsTrusted,
	}
}
