/*
 * Registers a per-document prompt that asks a person whether content that looks tabular is marked
 * up as a table, under Standards.OBNERIA with id ACCESS_136. The validation itself comes from
 * UserVerifyPerDocumentValidator; this class only sets its status, prompt text and profile once.
 */
using LoggerLibrary;
using CyviDor;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Reuses the inherited per-document flow, so there is no Validate override here.
    /// </summary>
    class OBNERIATabularAppearance : UserVerifyPerDocumentValidator
    {
        #region Constructor

        public OBNERIATabularAppearance()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATabularAppearance", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                // set ID
                _id = "ACCESS_136";

                // Fixes the per-document result at USER_VERIFICATION, because tabular appearance
                // can only be judged by a person.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;
                // This resource is the prompt text shown to the person doing the review.
                UserVerifyString = Validation.Properties.Resources.OBNERIA_USER_VERIFY_TABULAR_APPEARANCE;
                CustomMessage = string.Empty;

                //Standard Profile
                StandardProfile aStandardProfile = new StandardProfile();
                aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
                aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_5_LISTS_AND_TABLES;
                aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_5_2_TABULAR_APPEARANCE;
                aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_5_2_TABULAR_APPEARANCE_DESC;

                //Add this to the collection of standard profiles. This is important.
                _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATabularAppearance", "Initialize", "Finish");
            return true;
        }

        #endregion IValidator Implementation
    }
}
