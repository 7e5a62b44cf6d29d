/*
 * Always passes the PDF/UA 1 check on marked-content ids in Form XObjects once it is enabled: the
 * model is not read, and Validate adds a single passed entry tagged with Matterhorn index 30-002.
 * Initialize sets only the id and the profile and leaves getMethod and the message properties
 * untouched.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using Validation.Utilities;

namespace Validation.Accessibility
{
    internal class PDFUAFormXObjectsMCIDs : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormXObjectsMCIDs", "Initialize", "Begin");
            // Guarded so the profile is added only on the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_144";
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_20_XOBJECTS;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_20_XOBJECTS_MCIDS;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_20_XOBJECTS_MCIDS_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "PDFUAFormXObjectsMCIDs", "Initialize", "Finish");
            return true;
        }
    
        
        /// <summary>
        /// A disabled validator returns SKIPPED without adding an entry; otherwise the result is
        /// always PASSED with exactly one entry added to resList.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormXObjectsMCIDs", "Validate", "Begin");
            ValidationResult result;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAFormXObjectsMCIDs", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            ValidationResultObject passEntry = ValidationUtilities.CreatePassedEntry(sID, Validation.Properties.Resources.PASSED_XOBJECTS_MCIDS);
            // The Matterhorn index is set on the entry directly, because the passed-entry helper
            // is called here without one.
            passEntry.MatterhornIndex = "30-002";
            resList.Add(passEntry);
            result = ValidationResult.PASSED;
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormXObjectsMCIDs", "Validate", "Finish");
            return result;
        }
    }

}
