/*
 * Registers the other-annotations check under id ACCESS_268 for WCAG 2.2 on top of the WCAG 2
 * validator, feeding it the annotations returned by GetNonHiddenOtherAnnotations and attaching its
 * messages and profile.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_OtherAnnotationsAlternativeText : WCAG2OtherAnnotationsAlternativeText
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_OtherAnnotationsAlternativeText", "Initialize", "Begin");

            // The guard means the profile is added once per instance, and every call returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_268";

                // The passed and not-applicable texts both come from the
                // OTHER_ANNOTATIONS_HIDDEN_FLAG resources, and the element list is whatever
                // GetNonHiddenOtherAnnotations returns for the model.
                getMethod = ValidationUtilities.GetNonHiddenOtherAnnotations;
                PassedMessage = Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG;
                NotApplicableMessage = Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile();
                standardProfile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                standardProfile.CheckpointName = Properties.Resources.WCAG_2_1_1;
                standardProfile.TestName = Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS;
                standardProfile.Description = Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS_DESC;

                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_OtherAnnotationsAlternativeText", "Initialize", "Finish");
            return true;
        }
    }
}
