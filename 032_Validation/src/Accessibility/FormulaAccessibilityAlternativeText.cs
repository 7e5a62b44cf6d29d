using CyviDor.Model;
using System.Collections.Generic;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Checks formula tags for alternative or actual text. A formula with neither fails; one with
    /// either is sent to the user for review, because only a person can judge whether the text
    /// describes the formula.
    /// </summary>
    internal class FormulaAccessibilityAlternativeText : AccessibilityValidatorImpl, ITagValidator
    {
        protected ElementType[] _supportedElements = new ElementType[1] { ElementType.Formula };

        /// <summary>
        /// Default initialization flag to false in the default constructor
        /// </summary>
        public FormulaAccessibilityAlternativeText()
        {
            Initialized = false;
        }

        /// <summary>
        /// Initialize the private variables within the member functions
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Initialize", "Begin");
            // Initialization runs once. A second call returns early so the S508 profile is not
            // added to _standardProfiles twice.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            _id = "ACCESS_9";
            getMethod = ValidationUtilities.GetFormula;

            PassedMessage = Resources.FORMULA_ALT_PASSED;
            NotApplicableMessage = Resources.FORMULA_ALT_NOT_APPLICABLE;

            StandardProfile stp = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.S508,
                CheckpointName = Resources.S508_A,
                TestName = Resources.S508_A_FORMULA,
                Description = Resources.S508_A_FORMULA_DESC
            };
            _standardProfiles.Add(Standards.S508, stp);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Gets the element types supported by this validator
        /// </summary>
        /// <returns>The supported element types</returns>
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Validates the alternative text element.
        /// </summary>
        /// <param name="tag">tag being examined</param>
        /// <param name="resList">the list of validations to add to</param>
        /// <returns>The validation result for this item</returns>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Validate", "Begin");
            //Execute imitation overloaded method
            ValidationResult status = Validate((ITag)tag, ref resList);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Validate", "Finish");
            return status;
        }

        /// <summary>
        /// Validate the tag when the user has to manually verify it.
        /// </summary>
        /// <param name="tag">the current tag under test</param>
        /// <param name="resList">the list of validations to add to</param>
        /// <returns>The validation result for this item (default passed)</returns>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Validate", "Begin");
            ValidationResult tempStatus = ValidationResult.PASSED;
            // A formula with both Alt and ActualText takes the Alt branch below, so only the Alt
            // value is shown to the user.
            if (!tag.HasAltText() && !tag.HasActualText())
            {
                tempStatus = ValidationResult.FAILED;
                // The message reuses the figure resource, formatted with the tag's type name, and
                // the failure is indexed as 17-002.
                ValidationResultObject resEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_FIGURE_NO_ALT, tag.GetTagTypeName()), tag, "17-002");
                resEntry.FixObjectId = FixObjectIds.ELEMENT_NO_ALTERNATIVE_TEXT;
                resList.Add(resEntry);
            }
            else if (tag.HasAltText())
            {
                //Set the current status to either FAILED or USER_VERIFICATION, as it should not change to PASSED from this logic block.
                if (tempStatus != ValidationResult.FAILED)
                {
                    tempStatus = ValidationResult.USER_VERIFICATION;
                }
                ValidationResultObject resEntry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "Alt", tag.GetAltText()), tag);
                resList.Add(resEntry);
            }
            else if (tag.HasActualText())
            {
                //Set the current status to either FAILED or USER_VERIFICATION, as it should not change to PASSED from this logic block.
                if (tempStatus != ValidationResult.FAILED)
                {
                    tempStatus = ValidationResult.USER_VERIFICATION;
                }
                ValidationResultObject resEntry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "Actual Text", tag.GetActualText()), tag);
                resList.Add(resEntry);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormulaAccessibilityAlternativeText", "Validate", "Finish");
            return tempStatus;
        }
    }
}
