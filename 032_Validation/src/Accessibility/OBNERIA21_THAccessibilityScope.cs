/*
 * Configures the WCAG 2 table-header scope check for the OBNERIA 2021 checklist. Initialize sets
 * the id, the element getter, the messages and the missing-scope result, and registers one
 * checkpoint profile; the checking itself is left to the base class.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Table-header scope check for the OBNERIA 2021 checklist, built on the WCAG 2 scope logic.
    /// </summary>
    class OBNERIA21_THAccessibilityScope : WCAG2THAccessibilityScope
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_THAccessibilityScope", "Initialize", "Begin");
            // Initialization runs once, so the OBNERIA_2021 profile key is added a single time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_330";
                // The base logic examines whatever this getter returns for the model, here the
                // table headers.
                getMethod = ValidationUtilities.GetTableHeaders;
                PassedMessage = Resources.PASSED_SCOPE;
                NotApplicableMessage = Resources.NOT_APPLICABLE_SCOPE;
                // In this profile, a gathered table header with no scope counts as FAILED rather
                // than a softer result.
                TreatMissingScopeAs = ValidationResult.FAILED;
                StandardProfile sp = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_1_3, TestName = Resources.WCAG_2_1_3_1_TABLE_SCOPE, Description = Resources.WCAG_2_1_3_1_TABLE_SCOPE_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2021, sp);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_THAccessibilityScope", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_THAccessibilityScope() : base()
        {
        }
    }
}
