/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_73, ValidationUtilities.GetLabels as the collector, the messages, and the
 * inherited allowed parent types. It also registers a StandardProfile under Standards.WCAG2_1.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the Label type is contained within a Table, Lists, Form or Annot parent.
    /// </summary>
    internal class WCAG2LblStructural : WCAGLblStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LblStructural),
                nameof(Initialize),
                "Begin");

            // The guard limits setup to the first call, so the WCAG2_1 profile is never added
            // twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_73";
                getMethod = ValidationUtilities.GetLabels;
                PassedMessage = Resources.LABEL_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LABEL_STRUCTURAL_NOT_APPLICABLE;
                // The allowed parents are copied from the inherited allowedParents member into
                // _allowedParents at setup time.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_LABEL_TEST;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_LABEL_DESC;
                // Only one profile is registered, keyed by Standards.WCAG2_1. No MatterhornIndex
                // is set for this check.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LblStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
