/*
 * Sets up the headings structural checkpoint under the Standards.WCAG2_2 key by overriding
 * Initialize from WCAG2HeadingsStructural without calling the base method. On the first call it
 * assigns the id, the messages and ValidationUtilities.GetHeadings as getMethod, then registers
 * one StandardProfile. Later calls only log.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Headings checkpoint</summary>
    internal class WCAG22_HeadingsStructural : WCAG2HeadingsStructural
    {
        #region Initialization
        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2HeadingsStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Initialized is raised first, so the keyed Add below runs once per instance.
                Initialized = true;
                _id = "Struct_106";
                PassedMessage = Resources.PASSED_HEADINGS_STRUCTURAL;
                NotApplicableMessage = Resources.NOT_APPLICABLE_HEADINGS_STRUCTURAL;
                // Neither _allowedParents nor _allowedChildren is assigned here, so this method
                // leaves whatever those members already hold.
                getMethod = ValidationUtilities.GetHeadings;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST,
                    Description = Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2HeadingsStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
