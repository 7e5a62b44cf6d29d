/*
 * Sets up the inherited other-annotations alternative-text check for WCAG 2.1. On the first
 * Initialize it assigns the check id, takes its elements from the non-hidden other-annotation
 * list, sets the pass and not-applicable messages, and registers one WCAG 2.1 standard profile.
 * The class adds no Validate of its own, so validation runs through whatever
 * WCAGOtherAnnotationsAlternativeText provides.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This class validates whether non-hidden non-widget annotations have associated Span elements, along with alternative text.
    /// </summary>
    class WCAG2OtherAnnotationsAlternativeText : WCAGOtherAnnotationsAlternativeText
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2OtherAnnotationsAlternativeText), nameof(Initialize), "Begin");

            // The Initialized guard makes later calls only log and return true, so the id,
            // messages and profile are set once and the WCAG2_1 profile is added to
            // _standardProfiles a single time.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_259";
                //Cast the list.
                getMethod = ValidationUtilities.GetNonHiddenOtherAnnotations;



                PassedMessage = Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG;
                NotApplicableMessage = Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE;


                var p = new StandardProfile();
                p.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                p.StandardName = Resources.WCAG2_1;
                p.CheckpointName = Resources.WCAG_2_1_1;
                p.TestName = Resources.WCAG_2_1_1_OTHER_ANNOTATIONS;
                p.Description = Resources.WCAG_2_1_1_OTHER_ANNOTATIONS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, p);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2OtherAnnotationsAlternativeText), nameof(Initialize), "Finish");

            return true;
        }
    }
}
