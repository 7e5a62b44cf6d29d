/*
 * Sets up the inherited list-numbering check for OBNERIA 2021. It gives the check an identifier,
 * the list getter as element source, passed and not-applicable messages, and a profile keyed by
 * the standard. All of it runs in one pass guarded by Initialized, and Initialize returns true on
 * every call.
 */
using System.Resources;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;


namespace Validation.Accessibility
{
    /// <summary>
    /// Checks list numbering structure for the OBNERIA 2021 standard through the inherited list rule.
    /// </summary>
    internal class OBNERIA21_ListAccessibilityListNumbering : WCAG2ListAccessibilityListNumbering
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ListAccessibilityListNumbering", "Initialize", "Begin");
            if (!base.Initialized)
            {
                // The flag is set first, so a repeat call skips the block and does not add the
                // profile twice.
                base.Initialized = true;
                // The identifier has to stay unique among the OBNERIA 2021 checks, because results are
                // reported under it.
                _id = "ACCESS_325";

                // The inherited rule reads its elements through getMethod; here those elements
                // come from the list getter.
                getMethod = ValidationUtilities.GetLists;

                PassedMessage = Validation.Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING,
                    Description = Validation.Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ListAccessibilityListNumbering", "Initialize", "Finish");
            return true;
        }
    }
}
