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
    internal class OBNERIAGroupedImages : PDFUASemanticValueFigures
    {
        #region Validation Methods

        /// <summary>
        /// This reuses the PDFUASemanticValueFigures logic and messages unchanged. Only the id
        /// ACCESS_146 and the OBNERIA profile are its own.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAGroupedImages", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_146";

                // Figures are the only elements the inherited check examines.
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Resources.SEMANTIC_VALUE_FIGURE_PASSED;
                NotApplicableMessage = Resources.SEMANTIC_VALUE_FIGURE_NOT_APPLICABLE;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_4_IMAGES_REQUIREMENTS,
                    TestName = Resources.OBNERIA_4_2_GROUPED_IMAGES,
                    Description = Resources.OBNERIA_4_2_GROUPED_IMAGES_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAGroupedImages", "Initialize", "Finish");
            return true;
        }

        #endregion
    }
}
