/*
 * Value kinds as 16-bit values 0 to 10 by position, with kASValueUnknown set apart at -1.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASCabValueType : short
	{
		kASValueBool,
		kASValueInteger,
		kASValueAtom,
		kASValueDouble,
		kASValueString,
		kASValueText,
		kASValueBinary,
		kASValuePointer,
		kASValueCabinet,
		kASValueNull,
		kASValueUns,
		kASValueUnknown = -1,
	}
}
