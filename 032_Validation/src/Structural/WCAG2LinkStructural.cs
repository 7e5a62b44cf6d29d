/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_76, ValidationUtilities.GetLinks as the collector of elements to check, and the
 * passed and not-applicable messages. It also registers a StandardProfile under Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the 'Link' tag is not nested, and that its visible content isn't used as another link.
    /// </summary>
    internal class WCAG2LinkStructural : WCAGLinkStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LinkStructural),
                nameof(Initialize),
                "Begin");

            // Guarded so the id, collector and profile are set once; later calls only log and
            // return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_76";
                // No allowed parent or child types are assigned here, only the collector and the
                // two messages.
                getMethod = ValidationUtilities.GetLinks;
                PassedMessage = Resources.LINK_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LINK_STRUCTURAL_NOT_APPLICABLE;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_LINK_CHECKPOINT;
                prof.Description = Resources.STRUCTURAL_LINK_TEST_DESC;
                // The profile registered under WCAG2_1 supplies the category, standard,
                // checkpoint, test name and description for this check.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2LinkStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
