/*
 * Configures the other-annotations structural checkpoint for the Standards.WCAG2_2 profile through
 * an Initialize override on WCAG2OtherAnnotationsStructural that does not call the base. The first
 * call sets the id, ValidationUtilities.GetOtherAnnotations as getMethod, both messages and the
 * allowed parents, then registers one StandardProfile.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Other Annotations checkpoint</summary>
    internal class WCAG22_OtherAnnotationsStructural : WCAG2OtherAnnotationsStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2OtherAnnotationsStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // If something below throws, the flag is already true and a later call will not
                // redo the skipped steps.
                Initialized = true;
                _id = "Struct_113";
                getMethod = ValidationUtilities.GetOtherAnnotations;
                PassedMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // The inherited allowedParents member becomes _allowedParents. It is assigned only
                // here, once per instance.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST,
                    Description = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2OtherAnnotationsStructural", "Initialize", "Finish");
            // True is returned on the first call and on every repeat call alike.
            return true;
        }
        #endregion Initialization
    }
}
