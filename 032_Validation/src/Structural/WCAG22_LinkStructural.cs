/*
 * Prepares the link structural checkpoint under Standards.WCAG2_2 by overriding Initialize from
 * WCAG2LinkStructural without calling it. The first call sets the id, ValidationUtilities.GetLinks
 * as getMethod and the two messages, then registers one StandardProfile. Later calls only log.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Link checkpoint</summary>
    internal class WCAG22_LinkStructural : WCAG2LinkStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2LinkStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The flag set here keeps the keyed Add at the end of the block from running twice
                // on one instance.
                Initialized = true;
                _id = "Struct_110";
                getMethod = ValidationUtilities.GetLinks;
                PassedMessage = Resources.LINK_STRUCTURAL_PASSED;
                // No allowed-parent or allowed-child set is assigned in this checkpoint, unlike
                // several of its siblings.
                NotApplicableMessage = Resources.LINK_STRUCTURAL_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_LINK_CHECKPOINT,
                    Description = Resources.STRUCTURAL_LINK_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2LinkStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization
    }
}
