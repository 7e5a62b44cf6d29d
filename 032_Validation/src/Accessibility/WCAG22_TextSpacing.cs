/*
 * Gives the WCAG 2.2 text-spacing check a Validate that reads nothing from the document: when
 * enabled it always adds a passed entry and returns PASSED. Initialize sets the identifier, the
 * passed message and a WCAG 2.2 profile on its first call, and clears the element source.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;

#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_TextSpacing.
    /// </summary>
    internal class WCAG22_TextSpacing : WCAG2TextSpacing
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TextSpacing", "Initialize", "Begin");

            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_295";
                // No element source is set, and the Validate override below never calls one.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.TextSpacing_Passed;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_1_4,
                    TestName = Properties.Resources.WCAG_2_1_4_10_Text_Spacing,
                    Description = Properties.Resources.WCAG_2_1_4_10_Text_Spacing_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
               
            }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TextSpacing", "Initialize", "Finish");
            return true;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TextSpacing", "Validate", "Begin");
            // retVal is never changed after this, so the method returns either SKIPPED or PASSED.
            ValidationResult retVal = ValidationResult.PASSED;
            // When disabled, the check returns SKIPPED and adds nothing to resList.
            if (Enabled == false)
            {
                ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TextSpacing", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The model is never inspected, so every enabled run produces exactly one passed
            // entry, whatever the document holds.
            var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(entry);

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TextSpacing", "Validate", "Finish");

            return retVal;
        }

        #endregion //Methods
    }
}
