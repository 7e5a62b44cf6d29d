/*
 * Checks that each form widget annotation sits under a Form structure tag and has a tooltip that
 * contains that tag's label text. Validate(IModel) collects the widgets through getMethod and
 * hands each to Validate(IModelElement), which appends failed or warning entries to the shared
 * resList. The per-widget results are then folded into one overall status. A passed entry is added
 * only when no widget produced anything worse. Initialize must run first so that getMethod and the
 * messages are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2FormLabelValidation : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Initialize", "Begin");
            
            // Runs only on the first call, so the profile is added once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_247";

                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Properties.Resources.FORM_LABEL_VALIDATION_PASSED;
                NotApplicableMessage = Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Properties.Resources.WCAG_2_5_3_FORM_LABEL_VALIDATION,
                    Description = Properties.Resources.WCAG_2_5_3_FORM_LABEL_VALIDATION_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Initialize", "Finish");
            return true;
        }

       

        /// <summary>
        /// Judges one widget and adds at most one entry to resList. It returns FAILED when the
        /// widget is untagged, when its parent tag is not a Form, or when it has no tooltip. It
        /// returns WARNING when the Form tag has no label text or the tooltip does not contain it.
        /// Otherwise it returns PASSED and adds nothing.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Begin");
            var res = ValidationResult.PASSED;
            // Precondition: tag must be an IAnnotation, or this direct cast throws
            // InvalidCastException.
            var annot = (IAnnotation)tag;
            ITag parent = null;
            // Only a direct parent that is an ITag counts. Any other parent, or none, leads to the
            // untagged failure at the end.
            if (tag.GetParent() is ITag)
                parent = tag.GetParent() as ITag;

            if (parent != null)
            {
                // A widget that is tagged but whose parent is not a Form fails separately from an
                // untagged one, with its own fix id.
                if (parent.GetElementType() == ElementType.Form)
                {
                    var tooltip = string.Empty;
                    var label = ValidationUtilities.GetLogicalText(parent);
                    var attr = annot.GetExtendedAttributes();
                    // Only widget attributes expose a tooltip. For any other attribute type the
                    // tooltip stays empty and the widget fails as having none.
                    if (attr is IWidgetAnnotationExtendedAttributes)
                        tooltip = ((IWidgetAnnotationExtendedAttributes)attr).GetTooltip();
                    // Null or empty fails here. A tooltip of only spaces passes this test, is
                    // trimmed to empty, and then ends in one of the two warnings below.
                    if (string.IsNullOrEmpty(tooltip))
                    {
                        res = ValidationResult.FAILED;
                        var curres = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.NoToolTip, "Form Annotation", "TU"), tag, "28-005");
                        curres.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                        // AdditionalInfo carries the Form tag's logical text along with the fix
                        // id.
                        curres.AdditionalInfo = ValidationUtilities.GetLogicalText(parent);
                        resList.Add(curres);
                    }
                    else
                    {
                        tooltip = tooltip.Trim();
                        if (string.IsNullOrWhiteSpace(label))
                        {
                            res = ValidationResult.WARNING;
                            var warn = ValidationUtilities.CreateWarningEntry(sID, 
                                string.Format(Resources.WarningNoLabel, "Form tag", "Label"), tag);
                            resList.Add(warn);
                        }
                        else if (!tooltip.ToLower().Contains(label.Trim().ToLower()))
                        {
                            res = ValidationResult.WARNING;
                            var warn = ValidationUtilities.CreateWarningEntry(sID, 
                                string.Format(Resources.LabelTextNotSameToolTip, "Form tag", "TU"), tag);
                            // The mismatch warning reuses the no-tooltip fix id and the label text
                            // as AdditionalInfo.
                            warn.FixObjectId = FixObjectIds.FORM_ANNOTATION_NO_TOOLTIP;
                            warn.AdditionalInfo = ValidationUtilities.GetLogicalText(parent);
                            resList.Add(warn);
                        }
                    }
                }
                else
                {
                    res = ValidationResult.FAILED;
                    var curres = ValidationUtilities.CreateFailedEntry(sID, Resources.FormAnnotNotInFormTag, tag);
                    curres.FixObjectId = FixObjectIds.FORM_ANNOTATION_NOT_IN_FORM_TAG;
                    resList.Add(curres);                    
                }
            }
            else
            {
                res = ValidationResult.FAILED;
                var curres = ValidationUtilities.CreateFailedEntry(sID, Resources.FormUntagged, tag, "01-005");
                curres.FixObjectId = FixObjectIds.FORM_ANNOTATION_UNTAGGED;
                resList.Add(curres);                
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Finish");
            return res;
        }

        /// <summary>
        /// Checks the whole model. It returns SKIPPED when disabled and NOT_APPLICABLE when there
        /// are no widgets. Otherwise it returns the combined result of all widgets.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            //skip if not enabled
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //Check if document has any tags
            var widgets = getMethod(model);
            // A null or empty widget list adds one not-applicable entry and stops before any
            // widget is checked.
            if (widgets == null || widgets.Count == 0)
            {
                ValidationResultObject curRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(curRes);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement tag in widgets)
            {
                var currentRes = Validate(tag, ref resList);

                // FAILED outranks everything and sticks once reached. Between USER_VERIFICATION
                // and WARNING, the later widget wins: WARNING then USER_VERIFICATION gives
                // USER_VERIFICATION, while USER_VERIFICATION then WARNING gives WARNING.
                if (currentRes == ValidationResult.FAILED)
                    res = ValidationResult.FAILED;
                else if ((currentRes == ValidationResult.USER_VERIFICATION) && (res != ValidationResult.FAILED))
                    res = ValidationResult.USER_VERIFICATION;
                else if ((currentRes == ValidationResult.WARNING) && (res != ValidationResult.FAILED))
                    res = ValidationResult.WARNING;
            }

            // Passing widgets add no entries, so a fully passing run ends with exactly this one
            // passed entry.
            if (res == ValidationResult.PASSED)
            {
                ValidationResultObject curRes = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(curRes);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormLabelValidation", "Validate", "Finish");
            return res;
        }


        #endregion

    }
}
