/*
 * Sets up the WCAG 2.2 form of the inherited specific-characters input-error check. It gives the
 * check an identifier, form widgets as its element source, messages and a WCAG 2.2 standard
 * profile, and the checking itself is inherited.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;

#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_SpecificCharactersInputError.
    /// </summary>
    internal class WCAG22_SpecificCharactersInputError : WCAG2SpecificCharactersInputError
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_SpecificCharactersInputError", "Initialize", "Begin");

            // The guard keeps setup to the first call, so the profile is added once however often
            // Initialize runs.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_354";
                getMethod = ValidationUtilities.GetFormWidgets;

                // These texts, and the checkpoint, test and description below, are fetched by
                // resource name through ValidationUtilities.ResManager when Initialize runs. The
                // category and standard name come from generated resource properties instead.
                PassedMessage = ValidationUtilities.ResManager.GetString("TOOLTIP_ERROR_IDENTIFICATION_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("TOOLTIP_ERROR_IDENTIFICATION_NOT_APPLICABLE");
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_3_3_1"),
                    TestName = ValidationUtilities.ResManager.GetString("WCAG_3_3_1_TOOLTIP_ERROR_IDENTIFICATION"),
                    Description = ValidationUtilities.ResManager.GetString("WCAG_3_3_1_TOOLTIP_ERROR_IDENTIFICATION_DESC")
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                
            }

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_SpecificCharactersInputError", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods

    }
}
