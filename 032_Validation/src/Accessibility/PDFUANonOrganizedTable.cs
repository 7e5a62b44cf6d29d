/*
 * Flags each table element handed to it for manual review of whether the table is organized, under
 * the PDF/UA tables checkpoint. Initialize must run first. It sets the validator id, the table
 * getter, the messages and a single PDF_UA_1 profile, and the Initialized flag keeps repeated
 * calls from changing anything. Validate adds one user-verify entry per element and reports
 * USER_VERIFICATION. GetElementSpecificName tells callers that Table elements are the ones it
 * handles.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;

namespace Validation.Accessibility
{
    class PDFUANonOrganizedTable : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Element types this validator accepts, returned as-is by GetElementSpecificName. Only
        /// Table is listed.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Table };

        /// <summary>
        /// Constructor -- Initializes Initialized flag
        /// </summary>
        public PDFUANonOrganizedTable():base()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "PDFUANonOrganizedTable", "Begin");
            // Cleared here so that the first Initialize call performs the one-time setup.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "PDFUANonOrganizedTable", "Finish");
        }

        /// <summary>
        /// Checks a tagged document for accessibility check 108
        /// </summary>
        /// <param name="tag">The current element being validated</param>
        /// <param name="resList"> list of validation results</param>
        /// <returns>validation result</returns>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "Validate", "Begin");
            // The result is fixed because the code never inspects the element. No table can pass
            // or fail automatically, and every call returns USER_VERIFICATION.
            ValidationResult _result = ValidationResult.USER_VERIFICATION;
            
                // One entry is created per element and attached to the element given, so the
                // reviewer can locate it. The Enabled flag is not consulted in this method.
                ValidationResultObject userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_NON_ORGANIZED_TABLE, tag, "15-004");
                userVerify.FixObjectId = FixObjectIds.NON_ORGANIZED_TABLE;
                resList.Add(userVerify);
            
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "Validate", "Finish");
            return _result;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Type Accessibility
        /// </summary>
        public override ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }

        /// <summary>
        /// Initialize profile and category attributes for this validation
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "Initialize", "Begin");
            // The guard limits setup to one run. A second call returns true without adding the
            // PDF_UA_1 profile again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_108";
                // Tables are the elements gathered for this check, matching _supportedElements.
                getMethod = ValidationUtilities.GetTables;
                this.PassedMessage = Validation.Properties.Resources.NON_ORGANIZED_TABLE_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.NON_ORGANIZED_TABLE_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_5_TABLES;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_5_3_NON_ORGANIZED_TABLE;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_5_3_NON_ORGANIZED_TABLE_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUANonOrganizedTable", "Initialize", "Finish");
            return true;
        }
    }
}
