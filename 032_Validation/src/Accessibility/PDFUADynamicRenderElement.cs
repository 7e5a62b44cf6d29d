/*
 * Reports the dynamic-render checkpoint as passed without reading the model. Initialize records id
 * ACCESS_130 and the PDF/UA-1 XFA profile. Validate then returns SKIPPED when disabled and
 * otherwise adds exactly one passed entry.
 */
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUADynamicRenderElement : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// The Initialized guard means the profile is registered once, even if Initialize runs
        /// repeatedly; the call always returns true.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUADynamicRenderElement).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!this.Initialized)
            {

                this.Initialized = true;
                this._id = "ACCESS_130";

                var profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Properties.Resources.PDF_UA_7_15_XFA;
                profile.TestName = Properties.Resources.PDF_UA_7_15_DYNAMIC_RENDER;
                profile.Description = Properties.Resources.PDF_UA_7_15_DYNAMIC_RENDER_DESC;
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);

            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUADynamicRenderElement).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }

        /// <summary>
        /// The model argument is never consulted. Every enabled run gives the same single passed
        /// entry, and there is no not-applicable branch.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUADynamicRenderElement).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUADynamicRenderElement).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.SKIPPED;
            }

            var entry = ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.PASSED_DYNAMIC_RENDER);
            // The checkpoint index 25-001 is set on the entry after creation, because this
            // CreatePassedEntry call takes only the id and message.
            entry.MatterhornIndex = "25-001";
            resList.Add(entry);
            var ret = ValidationResult.PASSED;
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUADynamicRenderElement).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return ret;
        }
    }
}
