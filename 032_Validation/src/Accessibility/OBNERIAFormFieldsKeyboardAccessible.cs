/*
 * Reports widget annotations found on the pages of the document's untagged content as
 * keyboard-inaccessible failures, each marked with a fix id. It also runs an inner tab-order
 * validator built and initialized by this check, which shares this check's id. Hidden widgets are
 * ignored unless HiddenFormFieldsShouldBeTagged is set. The result is FAILED if either part fails.
 * Otherwise it is PASSED when the model has form widgets and NOT_APPLICABLE when it has none.
 */
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIAFormFieldsKeyboardAccessible : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties

        /// <summary>
        /// HiddenFormFieldsShouldBeTagged
        /// </summary>
        public bool HiddenFormFieldsShouldBeTagged
        {
            get
            {
                return (bool)GetProperty("PROP_OBNERIA_KEYBOARD_ACCESS_HIDDEN_UNTAGGED");
            }
            set
            {
                SetProperty("PROP_OBNERIA_KEYBOARD_ACCESS_HIDDEN_UNTAGGED", value);
            }
        }

        #endregion
        #region Validation Methods

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Initialize", "Begin");

            // Repeat calls return early, so the inner validator is initialized only once.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_41";

            getMethod = null;
            PassedMessage = Resources.OBNERIA_6_2_KEYBOARD_ACCESSIBLE_PASSED;
            NotApplicableMessage = Resources.OBNERIA_6_2_KEYBOARD_ACCESSIBLE_NOT_APPLICABLE;
            var profile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA,
                CheckpointName = Resources.OBNERIA_6_FORM_FIELDS,
                TestName = Resources.OBNERIA_6_2_KEYBOARD_ACCESSIBLE,
                Description = Resources.OBNERIA_6_2_KEYBOARD_ACCESSIBLE_DESC
            };
            _standardProfiles.Add(Standards.OBNERIA, profile);

            HiddenFormFieldsShouldBeTagged = false;
            // The inner validator is initialized here and given this check's id as its sID, so the
            // two parts report under one id.
            _formFieldsTabOrder.Initialize();
            _formFieldsTabOrder.sID = _id;

            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Initialize", "Finish");

            return true;
        }


        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Validate", "Begin");

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var val = ValidationResult.NOT_APPLICABLE;

            // Pages are taken from the untagged content, so every widget on them counts as
            // untagged.
            var pages = model.GetDoc().GetUntaggedContent().GetPages();

            foreach (IPage page in pages)
            {
                var annotations = page.GetAnnotations();
                if (annotations == null || annotations.GetChildrenCount() == 0)
                {
                    continue;
                }
                var untaggedFormAnnotations =
                    annotations
                    .Cast<IAnnotation>()
                    .Where(annot => annot.GetSubtype() == "Widget" && (!annot.IsHidden() || HiddenFormFieldsShouldBeTagged))
                    .ToList();

                if (untaggedFormAnnotations.Count != 0)
                {
                    val = ValidationResult.FAILED;

                    foreach (var untaggedAnnot in untaggedFormAnnotations)
                    {
                        var res = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_6_2_KEYBOARD_ACCESSIBLE_FAILED_UNTAGGED, untaggedAnnot);
                        res.FixObjectId = FixObjectIds.FORM_ANNOTATION_UNTAGGED;
                        resList.Add(res);
                    }
                }
            }

            var widgets = ValidationUtilities.GetFormWidgets(model);

            // PASSED requires no failure and at least one form widget. A document with no widgets
            // stays NOT_APPLICABLE.
            if (val != ValidationResult.FAILED && widgets.Count > 0)
            {
                val = ValidationResult.PASSED;
            }

            // The tab-order check always runs, even after a failure, so its entries are added to
            // resList either way.
            var tabVal = _formFieldsTabOrder.Validate(model, ref resList);

            if (val == ValidationResult.FAILED)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Validate", "Finish");
                return val;
            }
            // For example, val PASSED with tabVal FAILED gives FAILED. Any other tabVal leaves
            // val, PASSED or NOT_APPLICABLE, as the result.
            var final = (tabVal == ValidationResult.FAILED) ? tabVal : val;

            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsKeyboardAccessible", "Validate", "Finish");
            return final;
        }

        #endregion

        #region Member variables
        IValidator _formFieldsTabOrder = new FormAnnotationsAccessibilityTabOrder();
        #endregion
    }
}
