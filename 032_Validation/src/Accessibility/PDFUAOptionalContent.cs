/*
 * Checks the document's optional content configurations. The default configuration must exist,
 * must have a non-empty name and must not carry an AS key, and each configuration in the
 * document's configuration list must likewise have a name and no AS key. Validate runs on the
 * whole model, while the single-tag overload throws and GetElementSpecificName returns null. Each
 * problem adds its own failed entry and checking continues, so one run can report several issues.
 * A passed entry is added only when none were found, and documents without optional content
 * properties are reported as not applicable.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using Validation;
using Validation.Accessibility;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class PDFUAOptionalContent : AccessibilityValidatorImpl, IAccessibilityValidator, ITagValidator
    {
        /// <summary>
        /// Called once by the Validator Manager so that the validator may perform
        /// one-time initialization steps.
        /// </summary>
        public override bool Initialize()
        {
            // Setup runs once; later calls return true early, so the PDF_UA_1 profile is added
            // only a single time. No getMethod is assigned here, because Validate reads the
            // document through model.GetDoc().
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_116";
            this.PassedMessage = Validation.Properties.Resources.OPTIONAL_CONTENTS_PASSED;
            this.NotApplicableMessage = Validation.Properties.Resources.OPTIONAL_CONTENTS_NOT_APPLICABLE;

            // setup standard profile array
            StandardProfile profile = new StandardProfile();

            profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
            profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_10_OPTIONAL_CONTENT;
            profile.TestName = Validation.Properties.Resources.PDF_UA_7_10_OPTIONAL_CONTENT_TEST;
            profile.Description = Validation.Properties.Resources.PDF_UA_7_10_OPTIONAL_CONTENT_TEST_DESC;

            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Validation of a single tag is not supported by this validator.
        /// </summary>
        /// <param name="tag">A pointer to the element to validate.</param>
        /// <param name="resList">A list of validation results where new results are added.</param>
        /// <returns>Never returns.</returns>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            // Callers must use the model overload instead. Only the Begin log entry is written,
            // since the exception ends the call before a Finish entry.
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Validate", "Begin");
            throw new NotSupportedException();
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            // Checks run in this order: enabled flag, presence of optional content, default
            // configuration, then each configuration in the list. Failures accumulate in _result
            // rather than returning early.
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Validate", "Begin");
            ValidationResult _result = ValidationResult.PASSED;
            
            // if not enabled, skip it.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Document object
            if (!model.GetDoc().HasOptionalContentProperties())
            {
                ValidationResultObject res = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res);
                ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Check for default config
            if (!model.GetDoc().HasDefaultOptionalContentConfig())
            {
                // A missing default configuration is reported against the model itself, cast to
                // IModelElement, since there is no configuration object to point at.
                ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OPTIONAL_CONTENTS_NO_DEFAULT_FAILED, (IModelElement)model);
                resList.Add(res);
                _result = ValidationResult.FAILED;
            }
            else
            {
                // Check to see if the default config has a name and as
                IOptionalContentConfig oc = model.GetDoc().GetDefaultOptionalContentConfig();
                // The || short-circuits, so GetName is read only when HasName is true, and a
                // present but empty name fails the same way. Example: a default configuration with
                // no name and an AS key produces two failed entries.
                if (!oc.HasName() || oc.GetName().Length == 0)
                {
                    ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OPTIONAL_CONTENTS_CONFIGURATION_NO_NAME_FAILED, oc, "20-002");
                    res.FixObjectId = FixObjectIds.OC_CONFIG_MISSING_NAME;
                    resList.Add(res);
                    _result = ValidationResult.FAILED;
                }
                // Checked independently of the name, so both failures can be reported for the same
                // configuration.
                if (oc.HasAutoState())
                {
                    ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OPTIONAL_CONTENTS_CONFIGURATION_AS_KEY_FAILED, oc, "20-003");
                    res.FixObjectId = FixObjectIds.OC_CONFIG_HAS_AS_KEY;
                    resList.Add(res);
                    _result = ValidationResult.FAILED;
                }
            }

            // Configurations objects
            IOptionalContentConfigs OCConfigs = model.GetDoc().GetOptionalContentConfigs();
            if (OCConfigs.GetChildrenCount() > 0)
            {
                foreach (IOptionalContentConfig oc in OCConfigs)
                {
                    if (!oc.HasName() || oc.GetName().Length == 0)
                    {
                        // A list entry without a name uses index 20-001, where the default
                        // configuration used 20-002. The AS-key failure uses 20-003 in both
                        // places.
                        ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OPTIONAL_CONTENTS_CONFIGURATION_NO_NAME_FAILED, oc, "20-001");
                        res.FixObjectId = FixObjectIds.OC_CONFIG_MISSING_NAME;
                        resList.Add(res);
                        _result = ValidationResult.FAILED;
                    }
                    if (oc.HasAutoState())
                    {
                        ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OPTIONAL_CONTENTS_CONFIGURATION_AS_KEY_FAILED, oc, "20-003");
                        res.FixObjectId = FixObjectIds.OC_CONFIG_HAS_AS_KEY;
                        resList.Add(res);
                        _result = ValidationResult.FAILED;
                    }
                }
            }
            
            // Add a PASS result if there were no failures
            if (_result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "Validate", "Finish");
            return _result;
        }

        public ElementType[] GetElementSpecificName()
        {
            // Returns null, so this validator names no element types; its checks work on the
            // document as a whole.
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUAOptionalContent", "GetElementSpecificName", "Finish");
            return null;
        }
    } // End PDFUAOptionalContent class
} // End Validation.Accessibility namespace
