using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Test performs the OBNERIA Accessibility requirement:
     * For Section 508 compliance, the PDF file name must not contain some special characters such as:
     *  
     * ! , ; : ? ( ) { } [ ] @ / \ = + 
     * (Note that special characters or white spaces are acceptable in the document Title metadata. Special characters should not be included in file names.)
     * 
     */
    internal class OBNERIAFileNameNoSpecialAdditional_Checks : OBNERIAFileNameNoSpecial
    {
        #region Validation Methods
        /// <summary>
        /// This reuses the parent Validate unchanged. Only the id (ACCESS_216) and the OBNERIA_2018
        /// profile differ.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecialAdditional_Checks", "Initialize", "Begin");

            // Base Initialize is never called, so every field the inherited Validate reads is set
            // here again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_216";

                getMethod = ValidationUtilities.GetFonts;
                PassedMessage = Resources.OBNERIA_PASSED_SPECIAL_CHAR_FILE_NAME;
                NotApplicableMessage = Resources.OBNERIA_NOT_APPLICABLE_SPECIAL_CHAR_FILE_NAME;
                TreatSpecialCharactersInFileNameAs = ValidationResult.FAILED;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_ADDITIONAL_CHECKS,
                    TestName = Resources.OBNERIA_CHECKPOINT_1,
                    Description = Resources.OBNERIA_CHECKPOINT_1_DESC

                };
                // This profile is registered under OBNERIA_2018 only. The parent's OBNERIA profile
                // is not added.
                _standardProfiles.Add(Standards.OBNERIA_2018, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecialAdditional_Checks", "Initialize", "Finish");

            return true;
        }

        #endregion
    }
}
