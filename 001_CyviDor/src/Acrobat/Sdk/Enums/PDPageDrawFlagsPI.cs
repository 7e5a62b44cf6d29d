/*
 * Page drawing options as 32-bit single-bit masks meant to be combined with bitwise OR. The enum
 * has no Flags attribute, so a combination such as kPDPageDoLazyErasePI | kPDPageIsPrintingPI,
 * which is 0x00000081, prints as a number rather than as names.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum PDPageDrawFlagsPI : uint
	{
		kPDPageDoLazyErasePI = 0x00000001,
		kPDPageIgnoreIsolatedAndKnockoutTransparencyGroupPI = 0x00000010,
		kPDPageUseAnnotFacesPI = 0x00000040,
		kPDPageIsPrintingPI = 0x00000080,
		kPDPageDisplayOverPrintPreviewPI = 0x00000100,
		kPDPageUseTrapAnnotsPI = 0x00002000,
		kPDPageDirectlyImposedPI = 0x00004000,
		kPDPageIsPSPrintingPI = 0x00008000,
		kPDPageEmitPageGroupPI = 0x00010000,
		kPDPageUsePrinterMarkAnnotsPI = 0x00020000,
		kPDPagePassOPItoAGMPortPI = 0x00040000,
		kPDPagePassMetadatatoAGMPortPI = 0x00080000,
		kPDPagePassOCtoAGMPortPI = 0x00100000,
		kPDPageDoNotSubstituteWorkingSpacesPI = 0x00800000,
		kPDPageSwapComponentsPI = 0x01000000,
		kPDPageSuppressRasterAlphaPI = 0x02000000,
		kPDPageWorkingSpacesOnlyForChangePI = 0x04000000,
		kPDPageUseStampAnnotsOnlyPI = 0x08000000
	}
}
