/*
 * Asks the user to confirm that headings introduce sectional content, for the OBNERIA 2018 section
 * G checkpoints G3 and G4 under id ACCESS_189. Initialize sets the heading getter, the
 * not-applicable message and the id, and turns the detailed log off. Validate fetches headings and
 * returns not applicable when there are none. Otherwise it adds user-verification entries, and how
 * many depends on GenerateDetailedLog. No path reports a pass.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAHeadingsSectionalContent : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Backed by the GENERATE_DETAILED_LOG entry of the validator's property store rather than
        /// by a field.
        /// </summary>
        public bool GenerateDetailedLog
        {
            get
            {
                // The unboxing cast requires a bool to be stored under the key. Initialize stores
                // false, so reading the property after Initialize succeeds.
                return (bool)this.GetProperty("GENERATE_DETAILED_LOG");
            }
            set
            {
                this.SetProperty("GENERATE_DETAILED_LOG", value);
            }
        }

        #region Implementation of IValidator
        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetHeadings;
                NotApplicableMessage = Resources.OBNERIA_HEADINGS_NOT_APPLICABLE;

                // Off by default, so Validate adds one document-level entry instead of one entry
                // per heading.
                GenerateDetailedLog = false;

                _id = "ACCESS_189";

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_G,
                    TestName = Resources.OBNERIA_CHECKPOINT_G3_G4,
                    Description = Resources.OBNERIA_CHECKPOINT_G3_G4_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Validate", "Begin");

            // NOT_APPLICABLE is both the starting value and the status returned for a document
            // with no headings.
            var result = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var allHeadings = this.getMethod(model);

            // With zero headings, one not-applicable entry is added from the same resource that
            // Initialize stores in NotApplicableMessage.
            if (allHeadings.Count() == 0)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Resources.OBNERIA_HEADINGS_NOT_APPLICABLE));

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Validate", "Finish");
                return result;
            }

            result = ValidationResult.USER_VERIFICATION;

            // With the flag on, a document with 12 headings gets 12 entries, each tied to its
            // heading; with the flag off it gets exactly one.
            if (GenerateDetailedLog)
            {
                foreach (var item in allHeadings)
                {
                    resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_HEADINGS_SECTION_USER_VERIFICATION, item));                
                }
            }
            else
            {
                // The null element leaves the entry tied to no heading, and the cast binds the
                // call to the parameter typed IModelElement.
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_HEADINGS_SECTION_USER_VERIFICATION, (IModelElement)null));
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingsSectionalContent", "Validate", "Finish");
            return result;
        }
        #endregion
    }
}
