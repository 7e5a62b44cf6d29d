/*
 * Checks form widget tooltips and registers the result under OBNERIA 2018. Initialize sets
 * GetFormWidgets as the collector, the not-applicable message, the ID ACCESS_348 and the profile.
 * Validate returns NOT_APPLICABLE if there are no widgets. Otherwise, each widget with a non-blank
 * tooltip gets a user-verify entry quoting the tooltip, and each widget without one gets a failed
 * entry with a fix ID. The result is FAILED if any widget fails, and USER_VERIFICATION otherwise.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2018 })]
    class OBNERIA21_RelatedFormsTooltips : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetFormWidgets;

                NotApplicableMessage = Validation.Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                _id = "ACCESS_348";

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.OBNERIA_2018,
                    CheckpointName = Validation.Properties.Resources.OBNERIA_SECTION_H,
                    TestName = Validation.Properties.Resources.OBNERIA_CHECKPOINT_H3,
                    Description = Validation.Properties.Resources.OBNERIA_CHECKPOINT_H3_DESC
                };

                // The profile is keyed by OBNERIA 2018, matching the Standards attribute on the
                // class.
                _standardProfiles.Add(Standards.OBNERIA_2018, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Validate", "Begin");
            // USER_VERIFICATION is the starting result, because a widget that has a tooltip still
            // needs a person to check its wording.
            var res = ValidationResult.USER_VERIFICATION;

            getMethod(model);
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> metList = getMethod(model);
            // A null list and an empty list are treated the same way, giving one not-applicable
            // note.
            if (metList == null || metList.Count == 0)
            {
                ValidationResultObject notesObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notesObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (var element in metList)
            {
                var formAnnot = element as IAnnotation;
                // Both lookups use as, so each element has to be an annotation carrying widget
                // attributes, or the next line dereferences null.
                var widgetAnnot = formAnnot.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;

                // HasTooltip is checked first. A tooltip that is present but empty or whitespace
                // counts as missing and goes to the failure branch.
                if (widgetAnnot.HasTooltip() && !string.IsNullOrWhiteSpace(widgetAnnot.GetTooltip()))
                {
                    string tooltip = widgetAnnot.GetTooltip();
                    var entry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.OBNERIA_TOOLTIP_FORMAT_REQ_USER_VERIFY, tooltip), formAnnot);
                    resList.Add(entry);
                }
                else
                {
                    string errMsg = string.Format(Validation.Properties.Resources.FAILED_NO_ATTRIBUTE, "Form Annotation", "TU (Tooltip)");
                    var entry = ValidationUtilities.CreateFailedEntry(sID, errMsg, formAnnot);
                    // The fix ID marks this entry as a missing-tooltip problem on a form
                    // annotation.
                    entry.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                    resList.Add(entry);
                    // Once res is FAILED it stays FAILED, because the tooltip branch never assigns
                    // res.
                    res = ValidationResult.FAILED;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RelatedFormsTooltips", "Validate", "Finish");
            // For example, 3 widgets where one has no tooltip give 2 user-verify entries, 1 failed
            // entry and an overall result of FAILED.
            return res;
        }
    }
}
