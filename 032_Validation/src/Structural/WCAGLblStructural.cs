/*
 * Binds the label (Lbl) structural check to WCAG 2.0. The first Initialize call sets the
 * identifier Struct_31, the GetLabels collector and the two result messages. It then copies the
 * inherited allowedParents array into _allowedParents and registers a single WCAG2_0 profile.
 * Because base.Initialize is not called, this method supplies the whole configuration.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGLblStructural : LblStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLblStructural", "Initialize", "Begin");
            // Initialized flips to true before setup, so later calls skip straight to the final
            // log and return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_31";
                getMethod = ValidationUtilities.GetLabels;
                PassedMessage = Validation.Properties.Resources.LABEL_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LABEL_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LABEL_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LABEL_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLblStructural", "Initialize", "Finish");
            return true;
        }
    }
}
