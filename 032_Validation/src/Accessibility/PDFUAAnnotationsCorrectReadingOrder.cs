/*
 * Asks for manual review of the reading order of annotations under the PDF/UA annotation
 * checkpoint. Initialize sets the check ID, a getter for non-hidden annotations, the messages,
 * index "28-001" and the profile, once per instance. Validate handles one element per call: when
 * enabled, it appends a single user-verification entry for that element and returns
 * USER_VERIFICATION without inspecting the element. GetElementSpecificName reports Annotation as
 * the element type this check handles.
 */
using CyviDor.Model;
using System.Collections.Generic;



namespace Validation.Accessibility
{
    internal class PDFUAAnnotationsCorrectReadingOrder : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// These are the element types this validator accepts, returned as they stand by
        /// GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annotation };

        public PDFUAAnnotationsCorrectReadingOrder()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "PDFUAAnnotationsCorrectReadingOrder", "Begin");
            // Setup is left to the first Initialize call, which runs its body only while this flag
            // is false.
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "PDFUAAnnotationsCorrectReadingOrder", "Finish");
        }

        #region IValidator Interface
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_122";
                // This getter supplies the non-hidden annotations of a model as the set this check
                // covers.
                getMethod = ValidationUtilities.GetNonHiddenAnnotations;
                PassedMessage = Validation.Properties.Resources.ANNOTATIONS_CORRECT_ORDER_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.ANNOTATIONS_CORRECT_ORDER_NOT_APPLICABLE;
                // This is the same index passed for each entry that Validate creates.
                MatterhornIndex = "28-001";

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS,
                    TestName = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER,
                    Description = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER_DESC,
                };

                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(
            IModelElement tag,
            ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "Validate", "Begin");
            // The status is fixed. No property of the tag is checked, so every enabled call adds
            // exactly one entry and returns this value.
            ValidationResult status = ValidationResult.USER_VERIFICATION;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            ValidationResultObject userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, 
                Validation.Properties.Resources.USER_VERIFY_ANNOTATION_READING_ORDER,
                tag, "28-001");
            // The fix ID ties the entry to the annotation-order fix, so the review item can be
            // acted on from the results.
            userVerify.FixObjectId = FixObjectIds.ANNOTATIONS_CORRECT_ORDER;
            resList.Add(userVerify);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsCorrectReadingOrder", "Validate", "Finish");
            return status;
        }

        #endregion
    }
}
