/*
 * Explicit 32-bit int values 0, 1 and 2, since no base type is given.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAnnotOpReason
	{
		kAVAnnotUnknown = 0,
		kAVAnnotClick = 1,
		kAVAnnotTab = 2
	}
}
