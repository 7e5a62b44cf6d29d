/*
 * Checks that each form widget annotation has a non-blank tooltip. Validate(IModel) collects the
 * widgets through getMethod. For each widget with a tooltip it adds a user-verification entry that
 * quotes the tooltip; for each without one it adds a failed entry. It returns FAILED if any widget
 * failed and USER_VERIFICATION otherwise, and it never produces a passed entry.
 */
using System.Collections.Generic;
using CyviDor.Model;
using CyviDor;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2IdentifyInputPurpose : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Initialize", "Begin");

            // Runs on the first call only, so the WCAG2_1 profile is added once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_255";

                getMethod = ValidationUtilities.GetFormWidgets;
                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.WCAG_2_1_3_5_Identify_Input_Purpose,
                    Description = Properties.Resources.WCAG_2_1_3_5_Identify_Input_Purpose_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Validate", "Begin");

            // The result starts at USER_VERIFICATION because a widget with a tooltip is never
            // passed outright; it is reported for a person to confirm.
            ValidationResult result = ValidationResult.USER_VERIFICATION;
            var tags = this.getMethod(model);
            
            //skip if not enabled
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //Check if document has any tags
            var widgets = getMethod(model);
            // A null or empty widget list adds one not-applicable entry and returns before the
            // loop.
            if (widgets == null || widgets.Count == 0)
            {
                ValidationResultObject curRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(curRes);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement tag in widgets)
            {
                // Precondition: each widget must be an IAnnotation whose extended attributes are
                // IWidgetAnnotationExtendedAttributes. Otherwise these as-casts yield null and the
                // next member access throws NullReferenceException.
                IAnnotation annotation = tag as IAnnotation;
                IWidgetAnnotationExtendedAttributes annotationAttributes = annotation.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;                

                // HasTooltip alone is not enough; a tooltip made only of whitespace counts as
                // missing and fails.
                if (annotationAttributes.HasTooltip() && !string.IsNullOrWhiteSpace(annotationAttributes.GetTooltip()))
                {
                    string tooltip = annotationAttributes.GetTooltip();

                    // The tooltip text goes into the Input_Purpose_User_Verification message so
                    // the reviewer sees exactly what to judge.
                    ValidationResultObject curres = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.Input_Purpose_User_Verification, tooltip), annotation);
                    resList.Add(curres);
                }
                else
                {
                    ValidationResultObject curres = ValidationUtilities.CreateFailedEntry(sID, 
                        string.Format(Resources.FAILED_NO_ATTRIBUTE, "Form Annotation", "TU (Tooltip)"), annotation);
                    // Shares its fix id with the missing-tooltip failure in
                    // WCAG2FormLabelValidation.
                    curres.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                    resList.Add(curres);

                    // One failure makes the whole result FAILED, and later widgets cannot undo it.
                    // For example, widgets [tooltip, none, tooltip] return FAILED with two
                    // user-verification entries and one failed entry.
                    result = ValidationResult.FAILED;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2IdentifyInputPurpose", "Validate", "Finish");
            return result;
        }

        #endregion
    }
}
