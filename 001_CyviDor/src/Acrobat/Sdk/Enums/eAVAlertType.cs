/*
 * 16-bit alert kinds 0 to 4; the default value 0 is kAVAlertTypeNone.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAlertType : short
	{
		kAVAlertTypeNone,
		kAVAlertTypeOk,
		kAVAlertTypeOkCancel,
		kAVAlertTypeYesNo,
		kAVAlertTypeYesNoCancel
	}
}
