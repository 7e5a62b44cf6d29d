/*
 * Flags form-field widget annotations that lack a tooltip and whose parent lacks alternate text.
 * Initialize sets, once per instance, the id, getMethod
 * (ValidationUtilities.GetWidgetAnnotionWithoutToolTipParentWithoutAlt), the messages, Matterhorn
 * index 28-005 and a PDF_UA_1 profile. Each element handed to the element-level Validate becomes
 * one failed entry that carries a fix object id.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using Validation.Utilities;

namespace Validation.Accessibility
{
    //Class which implement Form Field Parent Without Alt Text accessibility validator
    // (ISO 14289-1:2014-CL(7.18.1)-028 and Matterhorn Protocol 28-005)
    // Sets result FAILED

    internal class PDFUAFormFieldParentWithoutAltText : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Annotation is the only element type reported by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = {
            ElementType.Annotation
        };
        /// <summary>
        /// Initialized begins false so the first Initialize call fills in the settings.
        /// </summary>
        public PDFUAFormFieldParentWithoutAltText()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "PDFUAFormFieldParentWithoutAltText", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "PDFUAFormFieldParentWithoutAltText", "Finish");
        }
        
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_124";
                // getMethod alone selects the annotations to report; the element-level Validate
                // does no checking of its own.
                getMethod = new GetTagList(ValidationUtilities.GetWidgetAnnotionWithoutToolTipParentWithoutAlt);
                PassedMessage = Validation.Properties.Resources.FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT_NOT_APPLICABLE;
                // The same code, 28-005, is written into each failed entry in Validate, so the two
                // should be changed together.
                MatterhornIndex = "28-005";
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        
        /// <summary>
        /// No test is made on the element: each call adds exactly one FAILED entry and returns
        /// FAILED, so the element passed in must already be one that breaks the rule.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "Validate", "Begin");
            ValidationResult result = ValidationResult.FAILED;

            ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.USER_VERIFY_FORM_FIELD_WITHOUT_TU_PARENT_WITOUT_ALT, tag, "28-005");
            entry.FixObjectId = FixObjectIds.FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT;
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormFieldParentWithoutAltText", "Validate", "Finish");
            return result;
        }
    }

}
