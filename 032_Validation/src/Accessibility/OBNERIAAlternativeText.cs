/*
 * Combines the figure and formula alt-text validators into one OBNERIA result. Initialize
 * registers this check's profile, initializes both inner validators and gives them this check's
 * id. Validate runs both, letting each append its own entries to the caller's list. It then
 * returns the worst outcome in the order FAILED, WARNING, USER_VERIFICATION, PASSED,
 * NOT_APPLICABLE. The Section_D subclass repeats the setup for an OBNERIA 2018 checkpoint with its
 * own id.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA alt-text check that runs the figure and formula alt-text validators and merges their
    /// results by severity.
    /// </summary>
    public class OBNERIAAlternativeText : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {
        /// <summary>
        /// Each instance creates and owns its own pair of inner validators at construction, and
        /// subclasses use these same fields.
        /// </summary>
        protected IValidator _figureAltText = new FigureAccessibilityAlternativeText();
        protected IValidator _formulaAltText = new FormulaAccessibilityAlternativeText();
        override public bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_40";
                getMethod = null;
                PassedMessage = "";
                NotApplicableMessage = "";
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA, CheckpointName = Resources.OBNERIA_4_IMAGES_REQUIREMENTS, TestName = Resources.OBNERIA_4_4_ALT_TEXT, Description = Resources.OBNERIA_4_4_ALT_TEXT_DESC };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);

                _figureAltText.Initialize();
                _formulaAltText.Initialize();
                // Assigned after the inner Initialize calls, so the inner checks end up reporting
                // under this check's sID.
                _figureAltText.sID = _id;
                _formulaAltText.sID = _id;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Initialize", "Finish");
            return true;
        }
        override public ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Begin");
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            ValidationResult retFig = ValidationResult.NOT_APPLICABLE;
            // Both validators always run, even when the figure check has already failed, so
            // resList receives entries from each.
            retFig = _figureAltText.Validate(model, ref resList);

            ValidationResult retForm = _formulaAltText.Validate(model, ref resList);
            // Example of the severity order: figure PASSED with formula WARNING gives WARNING, and
            // figure USER_VERIFICATION with formula NOT_APPLICABLE gives USER_VERIFICATION.
            if ((retFig == ValidationResult.FAILED) || (retForm == ValidationResult.FAILED))
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
                return ValidationResult.FAILED;
            }
            if ((retFig == ValidationResult.WARNING) || (retForm == ValidationResult.WARNING))
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
                return ValidationResult.WARNING;
            }
            if ((retFig == ValidationResult.USER_VERIFICATION) || (retForm == ValidationResult.USER_VERIFICATION))
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
                return ValidationResult.USER_VERIFICATION;
            }

            // One passing inner check is enough here. For example, figure PASSED with formula
            // NOT_APPLICABLE gives PASSED.
            if ((retFig == ValidationResult.PASSED) || (retForm == ValidationResult.PASSED))
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeText", "Validate", "Finish");
            // Reached when neither result matched any branch above, for example both
            // NOT_APPLICABLE or both SKIPPED.
            return ValidationResult.NOT_APPLICABLE;
        }
    }
    /// <summary>
    /// The same alt-text merge filed under OBNERIA 2018 Section D with its own id. It replaces the base
    /// Initialize entirely.
    /// </summary>
    class OBNERIAAlternativeTextSection_D : OBNERIAAlternativeText
    {
        /// <summary>
        /// Repeats the inner-validator setup because the base body is never called. Without those
        /// lines, both inner validators would stay uninitialized for this subclass and would not
        /// get its id.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeTextSection_D", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_214";
                getMethod = null;
                PassedMessage = "";
                NotApplicableMessage = "";
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_D, TestName = Resources.OBNERIA_CHECKPOINT_D_2, Description = Resources.OBNERIA_CHECKPOINT_D_2_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);

                _figureAltText.Initialize();
                _formulaAltText.Initialize();
                _figureAltText.sID = _id;
                _formulaAltText.sID = _id;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternativeTextSection_D", "Initialize", "Finish");
            return true;
        }
    }


}
