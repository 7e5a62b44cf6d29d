/*
 * Asks for manual review of the visual formatting of annotations under the PDF/UA annotation
 * checkpoint. Initialize fills in the check ID, a getter for non-hidden annotations, the messages,
 * index "28-003" and the profile, and does so only on its first call. Each Validate call receives
 * one element. When the check is enabled, it adds one user-verification entry for that element and
 * returns USER_VERIFICATION, without looking at the element's content. GetElementSpecificName
 * reports Annotation as the handled type.
 */
using CyviDor.Model;
using System.Collections.Generic;



namespace Validation.Accessibility
{
    internal class PDFUAAnnotationsVisualFormatting : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// These are the element types this validator accepts, handed back unchanged by
        /// GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annotation };

        public PDFUAAnnotationsVisualFormatting()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "PDFUAAnnotationsVisualFormatting", "Begin");
            // The constructor does no setup of its own, so the first Initialize call does the real
            // work.
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "PDFUAAnnotationsVisualFormatting", "Finish");
        }

        #region IValidator Interface
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_123";
                // The getter yields the annotations of a model that are not hidden.
                getMethod = ValidationUtilities.GetNonHiddenAnnotations;
                PassedMessage = Validation.Properties.Resources.ANNOTATIONS_VISUAL_FORMATTING_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.ANNOTATIONS_VISUAL_FORMATTING_NOT_APPLICABLE;
                // This value matches the index given to each entry in Validate.
                MatterhornIndex = "28-003";

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS,
                    TestName = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING,
                    Description = Validation.Properties.Resources.PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING_DESC,
                };

                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(
            IModelElement tag,
            ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "Validate", "Begin");
            // The outcome never depends on the tag. Each enabled call records one entry and
            // returns this status.
            ValidationResult status = ValidationResult.USER_VERIFICATION;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            ValidationResultObject userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, 
                Validation.Properties.Resources.USER_VERIFY_ANNOTATION_VISUAL_FORMATTING,
                tag, "28-003");
            // Linking the entry to the visual-formatting fix lets the result offer that fix.
            userVerify.FixObjectId = FixObjectIds.ANNOTATIONS_VISUAL_FORMATTING;
            resList.Add(userVerify);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUAAnnotationsVisualFormatting", "Validate", "Finish");
            return status;
        }
        #endregion
    }
}
