/*
 * 16-bit results 0 to 4; the default value 0 is kAVAlertError.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAlertResult : short
	{
		kAVAlertError,
		kAVAlertOk,
		kAVAlertCancel,
		kAVAlertYes,
		kAVAlertNo
	}
}
