/*
 * Handles the PDF/UA-1 check for headings beyond the sixth level. Validate passes as soon as any
 * heading has level 7 or deeper. If there is no such heading and the model has no elements of type
 * H, the result is not applicable. Otherwise one user-verify entry is raised against the whole
 * document. Initialize sets getMethod, but Validate calls ValidationUtilities.GetHeadings
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class HeadingAccessibilityRepresenting7Level : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Initialize the validator.
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_121";
                getMethod = ValidationUtilities.GetHeadings;

                PassedMessage = Resources.PASSED_HEADING_REPRESENTING_7LEVEL;
                NotApplicableMessage = Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;

                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_4_HEADINGS,
                    TestName = Resources.PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL,
                    Description = Resources.PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL_DESC
                };
                _standardProfiles.Add(Standards.PDF_UA_1, stp);

            }
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Validate", "Begin");


            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // Only the count of this list is used, and only after the level-7 test below has
            // failed.
            List<IModelElement> nestedList = ValidationUtilities.GetElementsOfType(model, ElementType.H);


            // Example: headings H1, H2 and H7 make this true, so the result is PASSED. H1 and H2
            // alone fall through to the checks below.
            if (ValidationUtilities.GetHeadings(model).Cast<ITag>().Where(heading => ValidationUtilities.GetHeadingLevel(heading) >= 7).Any())
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            // At this point no heading reached level 7. With no H elements at all, there is
            // nothing for a person to verify.
            if (nestedList.Count == 0)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The entry is attached to model.GetDoc() rather than to a tag, because it concerns
            // the document as a whole.
            ValidationResultObject res = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.USER_VERIFY_7_LEVEL, model.GetDoc());
            resList.Add(res);
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityRepresenting7Level", "Validate", "Finish");
            return ValidationResult.USER_VERIFICATION;
        }
    }
}
