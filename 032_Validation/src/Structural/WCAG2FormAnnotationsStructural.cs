/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id, ValidationUtilities.GetFormWidgets as the collector of elements to check, the passed and
 * not-applicable messages, and the allowed parent types. It also registers a StandardProfile under
 * Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if Form Annotations are tagged within an allowed parent for WCAG 2.
    /// </summary>
    internal class WCAG2FormAnnotationsStructural : WCAGFormAnnotationsStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2FormAnnotationsStructural),
                nameof(Initialize),
                "Begin");

            // The guard keeps a repeat call from adding the WCAG2_1 profile twice. Both paths
            // return true.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_71";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // The allowed parent types come from the inherited allowedParents member, not from
                // a list defined in this class.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST;
                prof.Description = Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
                // Among the WCAG 2 subclasses here, only this one and the link-annotation one set
                // a Matterhorn index.
                MatterhornIndex = "28-010";
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2FormAnnotationsStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
