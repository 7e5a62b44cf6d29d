/*
 * Runs the same decorative-image checks as its parent under its own id. Its Initialize replaces
 * the parent's without calling it, so it registers only under the 2018 standard and not under
 * OBNERIA.
 */
using CyviDor.Model;
using Validation.Properties;
using ElementType = CyviDor.Model.ElementType;

namespace Validation.Accessibility
{
    /// <summary>
    /// Reuses the decorative-images logic for the 2018 OBNERIA profile, section D. Only the id and the
    /// profile registration differ from the parent.
    /// </summary>
    internal class OBNERIADecorativeImagesSection_D : OBNERIADecorativeImages
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImagesSection_D", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetImages;
                PassedMessage = Resources.IMAGES_ACCESSIBILITY_PASSED;
                NotApplicableMessage = Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;

                _id = "ACCESS_195";

                // Because the parent's Initialize is not called, every field it would set is
                // repeated here, including the detailed-log flag.
                _allowedParents = allowedParents;

                GenerateDetailedLog = true;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_D,
                    TestName = Resources.OBNERIA_CHECKPOINT_D_3,
                    Description = Resources.OBNERIA_CHECKPOINT_D_3_DESC
                };

                // The key is OBNERIA_2018, so this validator is listed under that profile's
                // section D only.
                _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADecorativeImagesSection_D", "Initialize", "Finish");
            return true;
        }
    }
}
