using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Test performs the OBNERIA Accessibility requirement:
     * Images should not be grouped, especially with text. 
     * 
     * Based off PDFUA test 7.3 - having it here in case for some reason it should be treated differently in OBNERIA
     */
    internal class OBNERIAGroupedImagesSection_D : OBNERIAGroupedImages
    {
        #region Validation Methods
        /// <summary>
        /// This is the same figure check under OBNERIA_2018 section D, with id ACCESS_207. Base
        /// Initialize is not called, so every field is set here.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAGroupedImagesSection_D", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_207";

                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Resources.SEMANTIC_VALUE_FIGURE_PASSED;
                NotApplicableMessage = Resources.SEMANTIC_VALUE_FIGURE_NOT_APPLICABLE;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_D,
                    TestName = Resources.OBNERIA_CHECKPOINT_D6,
                    Description = Resources.OBNERIA_CHECKPOINT_D6_DESC

                };
                // The profile is registered only under OBNERIA_2018, so results are attributed to
                // checkpoint D6 alone.
                _standardProfiles.Add(Standards.OBNERIA_2018, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAGroupedImagesSection_D", "Initialize", "Finish");
            return true;
        }

        #endregion
    }
}
