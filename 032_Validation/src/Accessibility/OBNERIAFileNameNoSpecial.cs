/*
 * Checks the name of the PDF file behind a model against a fixed set of forbidden characters and
 * reports a passed, failed, warning or not-applicable entry. Initialize does its setup once,
 * setting the id, the messages, a default severity of FAILED and a profile under the OBNERIA
 * standard. Validate reads that severity first. NOT_APPLICABLE or PASSED each end the check at
 * once with a single entry, without reading the path. Otherwise the name is cut out of the full
 * path and scanned, and the severity both picks the entry type and becomes the returned result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Test performs the OBNERIA Accessibility requirement:
     * For Section 508 compliance, the PDF file name must not contain some special characters such as:
     *  
     * ! , ; : ? ( ) { } [ ] @ / \ = + 
     * (Note that special characters or white spaces are acceptable in the document Title metadata. Special characters should not be included in file names.)
     * 
     */
    internal class OBNERIAFileNameNoSpecial : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties

        /// <summary>
        /// TreatSpecialCharactersInFileNameAs
        /// </summary>
        public ValidationResult TreatSpecialCharactersInFileNameAs
        {
            get
            {
                // The value is kept in the inherited property store under this key, so the cast
                // relies on only ValidationResult values being stored there, as the setter and
                // Initialize do.
                return (ValidationResult)GetProperty("PROP_OBNERIA_SPECIAL_CHARACTERS_IN_FILE_NAME");
            }
            set
            {
                SetProperty("PROP_OBNERIA_SPECIAL_CHARACTERS_IN_FILE_NAME", value);
            }
        }
        #endregion

        #region Validation Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Initialize", "Begin");

            // The guard makes repeat calls harmless: they only log and return true, and they do
            // not add a second profile or reset a severity changed after the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_32";

                getMethod = ValidationUtilities.GetFonts;
                PassedMessage = Resources.OBNERIA_PASSED_SPECIAL_CHAR_FILE_NAME;
                NotApplicableMessage = Resources.OBNERIA_NOT_APPLICABLE_SPECIAL_CHAR_FILE_NAME;
                // Default severity. Callers may change it afterwards through the property, and
                // each branch of Validate depends on it.
                TreatSpecialCharactersInFileNameAs = ValidationResult.FAILED;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME,
                    Description = Resources.OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Validate", "Begin");

            // Stays PASSED unless a forbidden character is found, in which case it is replaced by
            // the severity.
            ValidationResult val = ValidationResult.PASSED;
            // A disabled check returns SKIPPED and adds no entry to resList.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            if (TreatSpecialCharactersInFileNameAs == ValidationResult.NOT_APPLICABLE)
            {
                var res = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res);

                ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            if (TreatSpecialCharactersInFileNameAs == ValidationResult.PASSED)
            {
                var res = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(res);

                ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // Get file name
            var path = model.GetAcrobatFilePath();

            // Cut out the filename
            var startIndex = path.LastIndexOf(ValidationUtilities.BackSlash, StringComparison.Ordinal);
            if (startIndex < 0)
                startIndex = 0;

            // The extension is found without regard to case, so ".PDF" is cut as well as ".pdf".
            // LastIndexOf takes the final occurrence, so in "a.pdf.pdf" the inner ".pdf" stays
            // part of the name.
            var endIndex = path.LastIndexOf(ValidationUtilities.PDFExtension, StringComparison.InvariantCultureIgnoreCase);
            if (endIndex < 0)
                endIndex = path.Length - 1;

            // For example, if the constants are a backslash and ".pdf", then "C:\docs\my file.pdf"
            // gives startIndex 7 and endIndex 15, so Substring(8, 7) yields "my file".
            path = path.Substring(startIndex + 1, endIndex - startIndex - 1);

            // The set also holds a space, so "my file" counts as containing a forbidden character.
            if (path.ToCharArray().Any(c => _invalidCharacters.Contains(c)))
            {
                ValidationResultObject val1 = null;
                // Only FAILED and WARNING create an entry. Any other severity adds nothing to
                // resList here but is still returned.
                if (TreatSpecialCharactersInFileNameAs == ValidationResult.FAILED)
                {
                    val1 = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_SPECIAL_CHAR_FILE_NAME, path), model);
                }
                else if (TreatSpecialCharactersInFileNameAs == ValidationResult.WARNING)
                {
                    val1 = ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.OBNERIA_FAILED_SPECIAL_CHAR_FILE_NAME, path), model);
                }

                if (val1 != null)
                {
                    resList.Add(val1);
                }
                
                // Because val is no longer PASSED, no passed entry is added below.
                val = TreatSpecialCharactersInFileNameAs;
            }

            if (val == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFileNameNoSpecial", "Validate", "Finish");

            return val;
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Characters are compared one at a time against this array, so the order of its entries
        /// does not matter.
        /// </summary>
        private char[] _invalidCharacters = { '!', ',', ';', ':', '?', '(', ')', '{', '}', '[', ']', '@', '/', '\\', '=', '+', ' ' };

        #endregion
    }
}
