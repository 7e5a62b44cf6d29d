/*
 * Checks that every form widget annotation has a tooltip. Initialize must run first, because it
 * assigns the getMethod delegate that Validate uses to collect widgets. Widgets with a non-blank
 * tooltip are sent to user verification together with the tooltip text. Widgets without one fail
 * and carry a fix id. The result is FAILED if any tooltip is missing, and USER_VERIFICATION
 * otherwise.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIATooltipsContainRequirements : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                // Widget lookup goes through this delegate, so Validate depends on Initialize
                // having set it.
                getMethod = ValidationUtilities.GetFormWidgets;
                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _id = "ACCESS_190";
                StandardProfile sprof = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_H, TestName = Resources.OBNERIA_CHECKPOINT_H3, Description = Resources.OBNERIA_CHECKPOINT_H3_DESC };
                _standardProfiles.Add(Standards.OBNERIA_2018, sprof);
            }

            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Initialize", "Finish");


            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Validate", "Begin");

            ValidationResult resValueToReturn = ValidationResult.USER_VERIFICATION;
            getMethod(model);
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> widgets = getMethod(model);

            // A null or empty widget list gives a single not-applicable entry.
            if (widgets == null || widgets.Count == 0)
            {
                var naRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(naRes);
                ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (var e in widgets)
            {
                // Each returned element is dereferenced as an annotation with widget extended
                // attributes, so both must be present.
                var annot = e as IAnnotation;
                var widget = (annot.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes);

                // A tooltip made only of whitespace counts as missing. For example, "  " takes the
                // failed branch.
                if (widget.HasTooltip() && !string.IsNullOrWhiteSpace(widget.GetTooltip()))
                {
                    string tooltip = widget.GetTooltip();

                    // Whether the tooltip text meets the requirements can't be judged by code, so
                    // the text is shown to the user for review.
                    var userVerifyObjTooltip = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.OBNERIA_TOOLTIP_FORMAT_REQ_USER_VERIFY, tooltip), annot);
                    resList.Add(userVerifyObjTooltip);

                }
                else
                {
                    var faileObjTu = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_NO_ATTRIBUTE, "Form Annotation", "TU (Tooltip)"), annot);
                    // The fix id lets the missing-tooltip failure be linked to its fix.
                    faileObjTu.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                    resList.Add(faileObjTu);
                    // One missing tooltip makes the whole check FAILED. Later widgets are still
                    // reported but cannot change it back.
                    resValueToReturn = ValidationResult.FAILED;
                }
            }
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATooltipsContainRequirements), "Validate", "Finish");
            return resValueToReturn;
        }
    }
}
