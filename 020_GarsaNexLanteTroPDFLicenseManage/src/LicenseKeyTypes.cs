namespace GarsaNex.LanteTro.PDF.LicenseManager
{

    /// <summary>
    /// Each string code pairs with an int code: "00" with 0, "10" with 10, "01" with 1 and "11"
    /// with 11. NOT_SPECIFIED (-1) matches none of them.
    /// </summary>
    public class LicenseKeyTypes
    {
        public const string PURCHASE_VERSION_COMMONLOOKPDFADVANCE = "00"; // For Advance License Key
        public const string TRIAL_VERSION_COMMONLOOKPDFADVANCE = "10"; // For Advance License Key

        public const string PURCHASE_VERSION_COMMONLOOKPDFSTANDARD = "01"; // For Standard License Key
        public const string TRIAL_VERSION_COMMONLOOKPDFSTANDARD = "11"; // For Standard License Key

        public const int NOT_SPECIFIED = -1;
        public const int PURCHASE_KEY_COMMONLOOKPDFADVANCE = 0; // For Advance License Key
        public const int TRIAL_KEY_COMMONLOOKPDFADVANCE = 10; // For Advance License Key


        public const int PURCHASE_KEY_COMMONLOOKPDFSTANDARD = 1; // For Standard License Key
        public const int TRIAL_KEY_COMMONLOOKPDFSTANDARD = 11; // For Standard License Key

    }
}
