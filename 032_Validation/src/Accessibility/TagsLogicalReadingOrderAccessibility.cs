using System.Collections.Generic;
using System.Xml.XPath;
using CyviDor.Model;
using LoggerLibrary;


namespace Validation.Accessibility
{
    /// <summary>
    /// Makes sure that all the <see cref="ITag"/>(s) are tagged in a logical order
    /// </summary>
    class TagsLogicalReadingOrderAccessibility : ReadingOrderAccessibility
    {
        #region Initialization
        /// <summary>
        /// Initializes all the necessary information about this <see cref="IAccessibilityValidator"/>
        /// </summary>
        /// <returns>Returns true if the validator has been initialized correctly</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TagsLogicalReadingOrderAccessibility", "Initialize", "Begin");
            
            // The guard makes repeated calls harmless; without it the second call would add the
            // PDF/UA profile to _standardProfiles again under the same key.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_45";

                // Setup standards information
                StandardProfile pdfuaStandardValues = new StandardProfile();
                pdfuaStandardValues.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                pdfuaStandardValues.StandardName = Properties.Resources.PDF_UA_1;
                pdfuaStandardValues.CheckpointName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
                pdfuaStandardValues.TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_ORDER;
                pdfuaStandardValues.Description = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_ORDER_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, pdfuaStandardValues);
            }
            ActionLogger.GetInstance.Log("Validation", "TagsLogicalReadingOrderAccessibility", "Initialize", "Finish");
            // All is well that ends well
            return true;
        }
        #endregion

        #region validation
        /// <summary>
        /// Checks if a <see cref="IModelElement"/> passes the necessary accessibility test
        /// </summary>
        /// <param name="model">Any <see cref="IModelElement"/></param>
        /// <param name="resList">reference to result list that associating <see cref="IModel"/> items with this validation model</param>
        /// <returns>The result for this test</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TagsLogicalReadingOrderAccessibility", "Validate", "Begin");
            
            // This check can never pass automatically, so a human confirmation is the only outcome
            // once the validator is enabled.
            ValidationResult finalVal = ValidationResult.USER_VERIFICATION;
            // A disabled validator adds nothing to resList and reports SKIPPED.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "TagsLogicalReadingOrderAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // We can't test this so just return a USER_VERIFICATION
            ValidationResultObject resultEntry = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.USER_VERIFY_CORRECT_READING_ORDER, model.GetDoc().GetTags(), "09-001");
            resList.Add(resultEntry);
            ActionLogger.GetInstance.Log("Validation", "TagsLogicalReadingOrderAccessibility", "Validate", "Finish");
            return finalVal;
        }

        #endregion
    }

}
