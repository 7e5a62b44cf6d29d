/*
 * No base type is given, so these two status values 0 and 1 are 32-bit ints.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASFileStatusFlags
	{
		kASFileOkay = 0,
		kASFileIsTerminating = 1
	};
}
