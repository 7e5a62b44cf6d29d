/*
 * Identifier kinds as 16-bit values: user 0 and session 1.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAppUUIDType : short
	{
		kAVAppUserUUID,
		kAVAppSessionUUID
	}
}
