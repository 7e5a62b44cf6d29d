/*
 * Initialize does its setup once, guarded by Initialized. It gives the inherited headings check
 * the id Struct_89, the headings passed and not-applicable messages, GetHeadings as its element
 * source, and one profile in the accessibility category at checkpoint WCAG_2_1_3 under
 * Standards.OBNERIA_2021. No allowed parents, allowed children or detailed log are set here. Every
 * call returns true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Headings check inherited from the WCAG 2 version and registered under OBNERIA 2021 with its own
    /// id.
    /// </summary>
    class OBNERIA21_HeadingsStructural : WCAG2HeadingsStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_HeadingsStructural", "Initialize", "Begin");
            // Later calls skip this block and only log, so the OBNERIA_2021 profile key is added
            // once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_89";

                PassedMessage = Properties.Resources.PASSED_HEADINGS_STRUCTURAL;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_HEADINGS_STRUCTURAL;

                getMethod = ValidationUtilities.GetHeadings;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_HeadingsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
