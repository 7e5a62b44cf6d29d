/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_79, ValidationUtilities.GetOtherAnnotations as the collector, the messages, and
 * the inherited allowed parent types. It also registers a StandardProfile under Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if any Other Annotations are tagged within an allowed parent for WCAG 2.
    /// </summary>
    internal class WCAG2OtherAnnotationsStructural : WCAGOtherAnnotationsStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2OtherAnnotationsStructural),
                nameof(Initialize),
                "Begin");

            // Setup happens once. Later calls skip it, so no duplicate profile is registered, and
            // they still return true.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_79";
                getMethod = ValidationUtilities.GetOtherAnnotations;
                PassedMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // The allowed parent types are taken from the inherited allowedParents member, not
                // declared in this class.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST;
                prof.Description = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC;
                // Unlike the form and link annotation subclasses, no Matterhorn index is set here.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2OtherAnnotationsStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
