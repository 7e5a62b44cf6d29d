/*
 * Checks that the PDF's file name is meaningful. It cuts the name out of the model's file path,
 * reports names longer than 30 characters according to one setting, and can add an entry asking
 * the user to confirm the name. Both settings live in the property store and are defaulted by
 * Initialize. When length checking is NOT_APPLICABLE or PASSED and no user prompt is wanted,
 * Validate returns before reading the path.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIAMeaningfulFileName : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Status given to a name longer than 30 characters. Only FAILED and WARNING add an entry;
        /// any other value lets long names through without one.
        /// </summary>
        public ValidationResult TreatFileNamesLongerThan20To30
        {
            get
            {
                return (ValidationResult)this.GetProperty("PROP_OBNERIA_FILE_NAME_NUM_CHARS");
            }
            set
            {
                this.SetProperty("PROP_OBNERIA_FILE_NAME_NUM_CHARS", value);
            }
        }
        /// <summary>
        /// When true, every run that reaches the path parsing adds a user-verification entry that
        /// quotes the extracted name.
        /// </summary>
        public bool WarnUserToVerifyMeaningfulFileName
        {
            get
            {
                return (bool)this.GetProperty("PROP_OBNERIA_FILE_NAME_MEANINGFUL");
            }
            set
            {
                this.SetProperty("PROP_OBNERIA_FILE_NAME_MEANINGFUL", value);
            }
        }

        /// <summary>
        /// Guarded by Initialized, so repeated calls keep any settings a caller changed and add the
        /// profile only once.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Initialize", "Begin");
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_33";
                this.getMethod = new GetTagList(ValidationUtilities.GetFonts);
                this.PassedMessage = Resources.OBNERIA_PASSED_MEANINGFUL_FILE_NAME;
                this.NotApplicableMessage = Resources.OBNERIA_NOT_APPLICABLE_MEANINGFUL_FILE_NAME;
                this.TreatFileNamesLongerThan20To30 = ValidationResult.FAILED;
                this.WarnUserToVerifyMeaningfulFileName = true;
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_2_MEANINGFUL_FILE_NAME,
                    Description = Resources.OBNERIA_1_2_MEANINGFUL_FILE_NAME_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Initialize", "Finish");
            return true;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            string moduleName;
            // Both early exits require the prompt to be off. With the prompt on, the name is
            // always extracted so the entry can quote it.
            if (TreatFileNamesLongerThan20To30 == ValidationResult.NOT_APPLICABLE && !WarnUserToVerifyMeaningfulFileName)
            {
                ValidationResultObject item = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(item);
                ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            if (TreatFileNamesLongerThan20To30 == ValidationResult.PASSED && !WarnUserToVerifyMeaningfulFileName)
            {
                ValidationResultObject item2 = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(item2);
                ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // The name lies between the last backslash and the last occurrence of PDFExtension,
            // which is matched without regard to case. For example, if the last backslash is at
            // index 7 and the extension starts at index 14, Substring(8, 6) returns the six
            // characters in between.
            string path = model.GetAcrobatFilePath();
            int slashIndex = path.LastIndexOf(ValidationUtilities.BackSlash, System.StringComparison.Ordinal);
            if (slashIndex < 0)
            {
                slashIndex = 0;
            }
            int extensionIndex = path.LastIndexOf(ValidationUtilities.PDFExtension, System.StringComparison.InvariantCultureIgnoreCase);
            if (extensionIndex < 0)
            {
                extensionIndex = path.Length - 1;
            }
            moduleName = path.Substring(slashIndex + 1, extensionIndex - slashIndex - 1);
            // Only lengths above 30 count, so a name of exactly 30 characters passes the length
            // check.
            if (moduleName.Length > 30)
            {
                if (TreatFileNamesLongerThan20To30 == ValidationResult.FAILED)
                {
                    // The extracted name is quoted in the failure message.
                    resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_MEANINGFUL_30_FILE_NAME, moduleName), model));
                    result = ValidationResult.FAILED;
                }
                else if (TreatFileNamesLongerThan20To30 == ValidationResult.WARNING)
                {
                    resList.Add(ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.OBNERIA_FAILED_MEANINGFUL_30_FILE_NAME, moduleName), model));
                    result = ValidationResult.WARNING;
                }
            }
            // An earlier FAILED or WARNING is kept. A clean length check becomes USER_VERIFICATION
            // because a verify entry was added.
            if (WarnUserToVerifyMeaningfulFileName)
            {
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.OBNERIA_USER_VERIFY_MEANINGFUL_FILE_NAME, moduleName), model));
                if (result == ValidationResult.PASSED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }
            // PASSED survives here only when the prompt is off and the name is 30 characters or
            // shorter, or the length status adds no entry.
            if (result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileName", "Validate", "Finish");
            return result;
        }
    }
}
