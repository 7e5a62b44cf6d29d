/*
 * Lists the ways a product can be activated; None is the zero default.
 */
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public enum ActivationType
    {
        None = 0,
        ProductKey = 1,
        ConcurrentActivation = 2,
    }
}
