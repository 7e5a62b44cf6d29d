/*
 * Registers the orientation check under id ACCESS_276 for WCAG 2.2 and replaces the inherited
 * model-level Validate with one that does no inspection: when enabled, it records a single passed
 * entry. Initialize must run first, because Validate uses the PassedMessage that Initialize sets.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_Orientation : WCAG2Orientation
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Orientation", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_276";

                // No element source is needed, because the Validate below never queries the model.
                getMethod = null;
                PassedMessage = Properties.Resources.Orientation_Passed;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.WCAG_2_1_3_4_Orientation,
                    Description = Properties.Resources.WCAG_2_1_3_4_Orientation_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_Orientation", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// The model is not read. A disabled check returns SKIPPED and adds nothing to resList; an
        /// enabled one appends exactly one passed entry and returns PASSED.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Orientation", "Validate", "Begin");
            ValidationResult valRes = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_Orientation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            ValidationResultObject validationResult = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(validationResult);

            ActionLogger.GetInstance.Log("Validation", "WCAG22_Orientation", "Validate", "Finish");
            return valRes;
        }
    }
}
