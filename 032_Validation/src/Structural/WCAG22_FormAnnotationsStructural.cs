/*
 * Configures the form-annotation structural checkpoint for the Standards.WCAG2_2 profile by
 * overriding Initialize from WCAG2FormAnnotationsStructural. The override does not call
 * base.Initialize. On the first call it sets the id, the getMethod delegate, the result messages,
 * the allowed parents, one StandardProfile and a MatterhornIndex. Every later call only writes the
 * two log lines.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Form Annotations checkpoint</summary>
    internal class WCAG22_FormAnnotationsStructural : WCAG2FormAnnotationsStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_FormAnnotationsStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The flag is set before any assignment below. If a later step throws, Initialized
                // is already true, so a repeat call will not retry the remaining steps.
                Initialized = true;
                _id = "Struct_105";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST,
                    Description = Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC,
                };
                // Because this runs only inside the guard, the WCAG2_2 key is added to
                // _standardProfiles at most once per instance.
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                MatterhornIndex = "28-010";
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_FormAnnotationsStructuralcs", "Initialize", "Finish");
            // True comes back on every call, including repeat calls that change nothing.
            return true;
        }
        #endregion Initialization
    }
}
