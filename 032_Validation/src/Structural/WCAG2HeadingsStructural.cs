/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_72, the passed and not-applicable messages, and ValidationUtilities.GetHeadings as
 * the collector of elements to check. It also registers a StandardProfile under Standards.WCAG2_1
 * with checkpoint WCAG_2_1_3.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the element heading is MatterHorn valid element type.
    /// </summary>
    internal class WCAG2HeadingsStructural : WCAGHeadingsStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2HeadingsStructural),
                nameof(Initialize),
                "Begin");

            // Later calls skip this block, so the profile is added only once. true is returned
            // either way.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_72";
                PassedMessage = Resources.PASSED_HEADINGS_STRUCTURAL;
                NotApplicableMessage = Resources.NOT_APPLICABLE_HEADINGS_STRUCTURAL;
                // Unlike most sibling subclasses, this one assigns no allowed parent or child
                // types, only the collector.
                getMethod = ValidationUtilities.GetHeadings;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC;
                // The profile is keyed by Standards.WCAG2_1, so it is the only standard this
                // instance reports under.
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2HeadingsStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
