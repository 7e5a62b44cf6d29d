/*
 * Registers a check under the S508 frames checkpoint that never looks at the document. When
 * enabled, Validate always adds one not-applicable entry and returns NOT_APPLICABLE. When
 * disabled, it returns SKIPPED and adds nothing. Initialize sets the ID and profile only on its
 * first call, so it must run before Validate for sID to be set.
 */
using CyviDor.Model;
using System.Collections.Generic;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class FramesAccessibility : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Initialize the validator.
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "FramesAccessibility", "Initialize", "Begin");
            // The Initialized guard means a repeated call returns true without adding the S508
            // profile a second time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_25";

                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.S508,
                    CheckpointName = Resources.S508_I,
                    TestName = Resources.S508_I_TITLED_FRAMES,
                    Description = Resources.S508_I_TITLED_FRAMES_DESC
                };
                _standardProfiles.Add(Standards.S508, stp);
            }
            ActionLogger.GetInstance.Log("Validation", "FramesAccessibility", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "FramesAccessibility", "Validate", "Begin");
            //default not applicable
            ValidationResult status = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "FramesAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // No frames are searched for, so every enabled run ends with this single
            // not-applicable entry.
            var resObj = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.NOT_APPLICABLE_FRAMES);
            resList.Add(resObj);

            ActionLogger.GetInstance.Log("Validation", "FramesAccessibility", "Validate", "Finish");
            return status;
        }
    }
}
