/*
 * Distinguishes concurrent licensing from single licensing; Concurrent is the zero default value.
 */
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public enum LicenseModel
    {
        Concurrent = 0,
        Single = 1,
    }
}
