/*
 * Item kinds as 16-bit values: file 0, folder 1, unknown -1.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASFileSysItemType : short
	{
		kASFileSysFile,
		kASFileSysFolder,
		kASFileSysUnknown = -1
	}
}
