/*
 * Report levels as 16-bit values 0, 1 and 2 in declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASReportType : short
	{
		kASReportNote,
		kASReportWarning,
		kASReportError
	}
}
