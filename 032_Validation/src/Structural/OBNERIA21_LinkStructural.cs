/*
 * Initialize sets the inherited link check up once: id Struct_93, GetLinks as the element source,
 * the link messages, and an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. The
 * Initialized guard makes repeat calls do nothing but log. Every call returns true.
 */
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Link check inherited from the WCAG 2 version and registered under OBNERIA 2021. It sets no
    /// allowed parents or children here.
    /// </summary>
    class OBNERIA21_LinkStructural : WCAG2LinkStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkStructural", "Initialize", "Begin");
            // Without this guard, a second call would add the OBNERIA_2021 key to
            // _standardProfiles again.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_93";

                getMethod = ValidationUtilities.GetLinks;

                PassedMessage = Properties.Resources.LINK_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LINK_STRUCTURAL_NOT_APPLICABLE;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_LINK_CHECKPOINT,
                    Description = Properties.Resources.STRUCTURAL_LINK_TEST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkStructural", "Initialize", "Finish");
            return true;
        }
    }
}
