/*
 * Registers the list-numbering check under id ACCESS_275 for WCAG 2.2 on top of the WCAG 2
 * list-numbering validator, supplying the list source, the messages and a profile whose test name
 * and description come from the PDF/UA list resources.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_ListAccessibilityListNumbering : WCAG2ListAccessibilityListNumbering
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ListAccessibilityListNumbering", "Initialize", "Begin");

            // The Initialized guard makes repeat calls harmless: the WCAG2_2 profile is added only
            // on the first call, and every call returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_275";

                getMethod = ValidationUtilities.GetLists;
                PassedMessage = Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING,
                    Description = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ListAccessibilityListNumbering", "Initialize", "Finish");
            return true;
        }
    }
}
