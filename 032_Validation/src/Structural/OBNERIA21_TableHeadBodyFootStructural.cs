/*
 * Initialize runs its setup on the first call only. It gives the inherited head, body and foot
 * check id Struct_100, its messages, and GetTableHeadFootBody as the element source. It takes both
 * the inherited allowedChildren and allowedParents lists, turns on detailed logging, and adds an
 * accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. Later calls return true without
 * changing anything.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Checks head, body and foot groups against both the children and the parents they may have;
    /// registered under OBNERIA 2021.
    /// </summary>
    class OBNERIA21_TableHeadBodyFootStructural : WCAG2TableHeadBodyFootStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableHeadBodyFootStructural", "Initialize", "Begin");
            // One-time setup; a second pass would throw on the OBNERIA_2021 key.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_100";
                NotApplicableMessage = Properties.Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.THEAD_FOOT_BODY_PASSED;
                getMethod = ValidationUtilities.GetTableHeadFootBody;

                // Both rule lists are assigned from the inherited ones, so these groups are held
                // to the same child and parent rules as the WCAG 2 version.
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;

                // Detailed logging is turned on together with the rest of the one-time setup.
                GenerateDetailedLog = true;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableHeadBodyFootStructural", "Initialize", "Finish");
            return true;
        }
    }
}
