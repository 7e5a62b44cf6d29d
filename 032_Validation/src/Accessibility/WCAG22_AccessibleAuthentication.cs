/*
 * Registers WCAG 2.2 check ACCESS_282, whose outcome is fixed rather than worked out from the
 * model. Initialize sets the id, the not-applicable text and one profile under Standards.WCAG2_2.
 * Validate then reports SKIPPED when the check is disabled, or adds one NOT_APPLICABLE entry.
 * Initialize has to run before Validate, because Validate reads sID and the NotApplicableMessage
 * that Initialize prepares.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;


namespace Validation.Accessibility
{
    class WCAG22_AccessibleAuthentication : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_AccessibleAuthentication", "Initialize", "Begin");
            // The Initialized flag makes this set-up run once per instance, so later calls neither
            // reset the fields nor add the profile a second time. Every call, first or not,
            // returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_282"; // Must be unique for each test! 
                getMethod = null;
                NotApplicableMessage = WCAG22_Resources.AccessibleAuthentication_NOT_APPLICABLE;

                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_3_3,
                    TestName = WCAG22_Resources.WCAG_3_3_8_AccessibleAuthenticationMinimum,
                    Description = WCAG22_Resources.WCAG_3_3_8_AccessibleAuthenticationMinimum_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);

            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_AccessibleAuthentication", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// When disabled, this returns SKIPPED before anything is added to resList. When enabled,
        /// it appends exactly one not-applicable entry built from sID and NotApplicableMessage and
        /// returns NOT_APPLICABLE.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_AccessibleAuthentication", "Validate", "Begin");

            var testResult = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                // Finish is logged on this early exit as well, so each Begin entry has a matching
                // Finish.
                ActionLogger.GetInstance.Log("Validation", "WCAG22_AccessibleAuthentication", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var notApplicableResult = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(notApplicableResult);
            ActionLogger.GetInstance.Log("Validation", "WCAG22_AccessibleAuthentication", "Validate", "Finish");
            return testResult;
        }
    }
}
