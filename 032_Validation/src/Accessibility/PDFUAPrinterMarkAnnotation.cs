/*
 * Verifies that every printer mark annotation in the model sits directly under an Artifact
 * element, and fails each one whose parent is anything else. Initialize must run first: it points
 * getMethod at the printer mark annotation getter that Validate calls, sets the messages, id and
 * MatterhornIndex, and adds the PDF_UA_1 profile once. Validate returns SKIPPED when disabled,
 * NOT_APPLICABLE when no annotations are found, FAILED when any parent is not an Artifact, and
 * PASSED otherwise.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using LoggerLibrary;


namespace Validation.Accessibility
{
    class PDFUAPrinterMarkAnnotation : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Initialize attributes for class
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                // Validate calls this getter, and it is set only here, so Validate depends on
                // Initialize having run.
                getMethod = ValidationUtilities.GetPrinterMarkAnnotation;
                this.PassedMessage = Validation.Properties.Resources.PRINTERMARK_ANNOTATIONS_STRUCTURAL_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.PRINTERMARK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _id = "ACCESS_140";

                // setup standard profile array
                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);

                // Set together with the rest of the one-time setup. Validate passes no index to
                // the failed entries it creates.
                this.MatterhornIndex = "28-017";
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Validates a document to ensure its printer mark annotations are artifacts
        /// </summary>
        /// <param name="model">The model being validated</param>
        /// <param name="resList"> The testlist to be used while testing</param>
        /// <returns>ValidationResult</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // if not enabled, skip it.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> list = getMethod(model);
            // A null list is treated the same as an empty one: the check does not apply.
            if (list == null || list.Count == 0)
            {
                ValidationResultObject res = ValidationUtilities.CreateNotApplicableEntry(sID,  NotApplicableMessage);
                resList.Add(res);
                ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement tag in list)
            {
                // Only the direct parent is examined, so an Artifact higher up the tree does not
                // count.
                IModelElement parent = tag.GetParent();
                if (parent.GetElementType() != ElementType.Artifact)
                {
                    // The failure points at the parent element, not the annotation, since the
                    // parent's type is what is checked. Example: three annotations with one under
                    // a non-Artifact parent give one failed entry and a FAILED result, with no
                    // passed entry.
                    ValidationResultObject res = ValidationUtilities.CreateFailedEntry(sID, String.Format(Validation.Properties.Resources.FAILED_TAGGED_PRINTERMARK_ANNOTATION), parent);
                    resList.Add(res);
                    result = ValidationResult.FAILED;
                }
            }

            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject res = ValidationUtilities.CreatePassedEntry(sID, this.PassedMessage);
                resList.Add(res);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAPrinterMarkAnnotation", "Validate", "Finish");
            return result;
        }
    }
}
