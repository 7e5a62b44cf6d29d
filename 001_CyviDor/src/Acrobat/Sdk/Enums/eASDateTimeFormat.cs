/*
 * Date and time formats as 16-bit values 0 to 5 by declaration order.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASDateTimeFormat : short
	{
		kASTimeNone,
		kASTimePDF,
		kASTimeUniversal,
		kASTimeUniversalH,
		kASTimeUTC_ASN1,
		kASTimeGENERALIZED_ASN1
	}
}
