/*
 * Registers the list-numbering check from ListAccessibilityListNumbering under WCAG 2.1. It sets
 * the list lookup and the messages, and adds a profile that puts the PDF_UA_7_6 list-numbering
 * test text under the WCAG_2_1_3 checkpoint.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2ListAccessibilityListNumbering : ListAccessibilityListNumbering
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2ListAccessibilityListNumbering", "Initialize", "Begin");

            // The Initialized guard means the profile is added under its key only once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_228";

                // Selects the document's lists as the elements this check works on.
                getMethod = ValidationUtilities.GetLists;
                PassedMessage = Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING,
                    Description = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2ListAccessibilityListNumbering", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
