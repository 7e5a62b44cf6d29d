using Xunit;
using Checker = GarsaNex.LanteTro.CLUpdateChecker.CLUpdateChecker;
using CheckerResources = GarsaNex.LanteTro.CLUpdateChecker.Properties.Resources;

namespace Tests.LicenseManager
{
    public class UpdateCheckerTests
    {
        /// <summary>
        /// The update server address comes only from the licence flow; with none stored, the check
        /// reports an error instead of asking any server.
        /// </summary>
        [Fact]
        public void NoStoredUpdateAddress_CheckReportsError()
        {
            bool pdfAllowed = false, validatorAllowed = false;
            var checker = new Checker(true, ref pdfAllowed, ref validatorAllowed);

            Assert.False(checker.ConnectPDFServer());
            Assert.False(string.IsNullOrEmpty(checker.PDFErrorMessage));
            Assert.Equal(CheckerResources.ERR_INVALID_URL, checker.PDFErrorMessage);
            Assert.Equal(string.Empty, checker.GetPDFAvailableVersion());
        }
    }
}
