/*
 * Checks form widgets for repeated entry. Initialize registers the ACCESS_292 identity, the
 * form-widget collector and a WCAG 2.2 profile. The model-level Validate gets the widget list and
 * compares each widget with every other widget in the same list. Two widgets whose parents are
 * both form tags match when their tooltips, their parents' logical text or their field names are
 * equal and non-blank. The per-widget Validate returns FAILED on the first match and
 * NOT_APPLICABLE otherwise. Initialize must run before Validate, because Validate calls the
 * getMethod delegate that Initialize assigns.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_RedundantEntry : AccessibilityValidatorImpl
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Initialize", "Begin");
            // The Initialized guard makes later calls leave the id, messages and the single
            // WCAG2_2 profile alone, and they still return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_292";
                // The model-level Validate calls this delegate to collect the widgets it compares.
                getMethod = new GetTagList(ValidationUtilities.GetFormWidgets);
                PassedMessage = Properties.WCAG22_Resources.RedundantEntry_Passed;
                NotApplicableMessage = Properties.WCAG22_Resources.RedundantEntry_NotApplicable;

                StandardProfile wcag2ProfileRedundantEntry = new StandardProfile();
                wcag2ProfileRedundantEntry.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2ProfileRedundantEntry.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2ProfileRedundantEntry.CheckpointName = Validation.Properties.Resources.WCAG_2_3_3;
                wcag2ProfileRedundantEntry.TestName = Validation.Properties.WCAG22_Resources.WCAG_3_3_7_RedundantEntry;
                wcag2ProfileRedundantEntry.Description = Validation.Properties.WCAG22_Resources.WCAG_3_3_7_RedundantEntry_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2ProfileRedundantEntry);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Compares one widget with every element of forms. The widget and each element of forms
        /// are cast to IAnnotation and IExtensibleModelElement, so any other element type throws
        /// InvalidCastException.
        /// </summary>
        public ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList, List<IModelElement> forms)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;

            foreach(IAnnotation form in forms)
            {
                // On interface types, != compares references, so only the very same widget object
                // is skipped.
                IAnnotation formOuter = (IAnnotation)tag;
                // Skip the widget itself; both widgets must have a form tag as parent
                if (formOuter != form && tag.GetParent() != null && tag.GetParent() is ITag && form.GetParent() != null && form.GetParent() is ITag)
                {
                    ITag otherForm = tag.GetParent() as ITag;
                    ITag otherForm2 = form.GetParent() as ITag;
                    if (otherForm.GetElementType() == ElementType.Form && otherForm2.GetElementType() == ElementType.Form)
                    {
                        string tooltip1 = string.Empty;
                        // Logical text comes from each widget's parent form tag, not from the
                        // widget itself, and is read before either widget's attributes.
                        string logical1 = ValidationUtilities.GetLogicalText(otherForm, "");
                        string tooltip2 = string.Empty;
                        string logical2 = ValidationUtilities.GetLogicalText(otherForm2, "");
                        string fieldName1 = string.Empty;
                        string fieldName2 = string.Empty;

                        IModelElementExtendedAttributes extendedAttrsFormOuter = ((IExtensibleModelElement)formOuter).GetExtendedAttributes();
                        // If a widget's extended attributes are not widget-annotation attributes,
                        // its tooltip and field name stay empty. Only the logical-text comparison
                        // can then match that widget.
                        if (extendedAttrsFormOuter is IWidgetAnnotationExtendedAttributes)
                        {
                            IWidgetAnnotationExtendedAttributes attrs = (IWidgetAnnotationExtendedAttributes)extendedAttrsFormOuter;
                            tooltip1 = attrs.GetTooltip();
                            fieldName1 = attrs.GetFieldName();
                        }

                        IModelElementExtendedAttributes extendedAttrsForm = ((IExtensibleModelElement)form).GetExtendedAttributes();
                        if (extendedAttrsForm is IWidgetAnnotationExtendedAttributes)
                        {
                            IWidgetAnnotationExtendedAttributes attrs = (IWidgetAnnotationExtendedAttributes)extendedAttrsForm;
                            tooltip2 = attrs.GetTooltip();
                            fieldName2 = attrs.GetFieldName();
                        }

                        // The checks run in order: tooltip, parent logical text, field name. Each
                        // one needs both values non-blank and uses exact, case-sensitive string
                        // equality. For example, tooltips "Email" and "Email" give FAILED, while
                        // "Email" and "email" fall through to the next two checks. An early return
                        // skips the Finish log entry.
                        if (!string.IsNullOrWhiteSpace(tooltip1) && !string.IsNullOrWhiteSpace(tooltip2) && tooltip1 == tooltip2)
                        {
                            result = ValidationResult.FAILED;
                            return result;
                        }
                        else if (!string.IsNullOrWhiteSpace(logical1) && !string.IsNullOrWhiteSpace(logical2) && logical1 == logical2)
                        {
                            result = ValidationResult.FAILED;
                            return result;
                        }
                        else if (!string.IsNullOrWhiteSpace(fieldName1) && !string.IsNullOrWhiteSpace(fieldName2) && fieldName1 == fieldName2)
                        {
                            result = ValidationResult.FAILED;
                            return result;
                        } 
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Model-level entry point. When disabled, it returns SKIPPED and adds no entry. A null or
        /// empty widget list adds one not-applicable entry. Otherwise, each widget is checked
        /// against the full list.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Every widget is compared with the whole list, so n widgets give up to n·(n−1) pair
            // checks. For example, 4 widgets give 12 comparisons.
            List<IModelElement> formTags = getMethod(model);
            if (formTags == null || formTags.Count == 0)
            {
                ValidationResultObject passedValidationResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(passedValidationResultObject);
                ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement tag in formTags)
            {
                // Only a PASSED return changes result and ends the loop. Any other return leaves
                // result unchanged, and the loop moves on to the next widget.
                if (Validate(tag, ref resList, formTags) == ValidationResult.PASSED)
                {
                    result = ValidationResult.PASSED;
                    break;
                }
            }

            // At this point result holds either its starting NOT_APPLICABLE or the PASSED set in
            // the loop, so exactly one entry is added to resList.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject passedValidationResultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(passedValidationResultObject);
            }
            else if (result == ValidationResult.NOT_APPLICABLE)
            {
                ValidationResultObject notApplicableValidationResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notApplicableValidationResultObject);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_RedundantEntry", "Validate", "Finish");
            return result;
        }
    }
}
