/*
 * Reports text runs that have Unicode mapping problems under PDF/UA-1. Initialize sets getMethod
 * to GetTextRunsWithUnicodeMappingIssues, and Validate calls that method on the model, so
 * Initialize must run first. An empty result adds one passed entry and returns PASSED. Any hits
 * add one failed entry each and return FAILED. Validate has no not-applicable outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUAUnicodeMapping : Validation.Accessibility.AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Initialize", "Begin");
            // The guard makes the setup, including the addition to _standardProfiles, happen once
            // per instance.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_166";
                getMethod = ValidationUtilities.GetTextRunsWithUnicodeMappingIssues;
                PassedMessage = Validation.Properties.Resources.UNICODE_MAPPING_PASSED;
                NotApplicableMessage = "";

                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_2_TEXT;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_2_TEXT_UNICODE_MAPPING;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_2_TEXT_UNICODE_MAPPING_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Initialize", "Finish");
            return true;
        }
        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Validate", "Begin");
            // retVal starts as FAILED because the only path that reaches the final return is the
            // one that found errored elements.
            ValidationResult retVal = ValidationResult.FAILED;

            if (!Enabled)
            {
                Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Relies on the getMethod set in Initialize. The returned elements are already the
            // problem runs, so nothing filters them further here.
            List<CyviDor.Model.IModelElement> erroredElements = getMethod(model);
            if (erroredElements.Count() == 0)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            else
            {
                // Adds one failed entry per run, each pointing at its element. For example, three
                // runs with mapping issues add three failed entries and no passed entry.
                foreach (CyviDor.Model.IModelElement modelElement in erroredElements)
                {
                    ValidationResultObject tempObj = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.UNICODE_MAPPING_FAILED, modelElement, "10-001");
                    resList.Add(tempObj);
                }
            }
            Logger.GetInstance.Log("Validation", "PDFUAUnicodeMapping", "Validate", "Finish");
            return retVal;
        }
    }
}
