/*
 * Lists the outcomes an internet activation attempt can report, from a connection failure to a
 * completed activation or a custom error.
 */
namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public enum InternetActivationResult
    {
        None = 0,
        ConnectionFailure = 1,
        InvalidInternetProductKey = 2,
        AlreadyActivatedInternetProductKey = 3,
        ActivationCompleted = 4,
        InvalidProductType = 5,
        CustomError = 6,
        ActivationLimitExceeded = 7,
    };
}
