

/*
 * Configures the inherited colour-contrast check for PDF/UA by setting its ID, its user-verify
 * message and a cleared custom message, and by registering the profile on the first Initialize
 * call.
 */
namespace Validation.Accessibility
{
    /// <summary>
    /// Reuses the OBNERIAColorContrast checks under the PDF/UA profile. The result is always user
    /// verification for the whole document.
    /// </summary>
    class PDFUAColorContrast : OBNERIAColorContrast
    {
        override public bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAColorContrast", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_142";
                UserVerifyString = Validation.Properties.Resources.PDFUA_USER_VERIFY_COLOR_CONTRAST;
                // Sets the document-level outcome to USER_VERIFICATION, so contrast is left to a
                // person rather than being decided automatically.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_DESC,
                };

                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            // This line sits outside the Initialized guard, so every Initialize call sets the
            // index to "04-001" again, even after the first.
            MatterhornIndex = "04-001";
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAColorContrast", "Initialize", "Finish");
            return true;
        }
    }
}
