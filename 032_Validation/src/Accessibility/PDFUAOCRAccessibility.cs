/*
 * Looks across the whole model for images that OCR text lies over, and asks the user to confirm
 * both the recognized text and its tagging. Initialize writes the default thresholds into the
 * property store through the two int properties, and sets the id, the messages and the PDF_UA_1
 * profile. It is guarded so that it runs once. Validate reads those two properties back and hands
 * them to ValidationUtilities.GetOCRedImages, which chooses the elements. Each returned
 * page-content element then yields two user-verify entries. A disabled validator returns SKIPPED,
 * and an empty finding returns NOT_APPLICABLE.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

namespace Validation.Accessibility
{
    class PDFUAOCRAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Document and Figure are listed here, but Validate itself works on the whole model rather
        /// than on a single element.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Document, ElementType.Figure };
        /// <summary>
        /// Copied into MinimumAreaIntersectionPercentage by Initialize and passed on to
        /// GetOCRedImages, unless a caller sets the property afterwards.
        /// </summary>
        protected int DefaultMinimumAreaIntersectionPercentage = 80;
        /// <summary>
        /// Copied into OCRRenderMode by Initialize and handed to GetOCRedImages unchanged.
        /// </summary>
        protected int DefaultOCRRenderMode = 3;

        public PDFUAOCRAccessibility():base()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "PDFUAOCRAccessibility", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "PDFUAOCRAccessibility", "Finish");
        }

        /// <summary>
        /// Property controlling the render mode to evaluate how large image text is covering other images
        /// </summary>
        public int OCRRenderMode
        {
            // Backed by the shared property store under a string key rather than a field, so the
            // value written in Initialize is what Validate reads. The getter casts the stored
            // value to int.
            get => (int)GetProperty("PROP_OCR_RENDER_MODE"); set => SetProperty("PROP_OCR_RENDER_MODE", value);
        }

        /// <summary>
        /// Property controlling the minimum area intersection percent that's considered large image text over another
        /// image.
        /// </summary>
        public int MinimumAreaIntersectionPercentage
        {
            // Stored the same way as OCRRenderMode, under its own key.
            get => (int)GetProperty("PROP_OCR_AREA_INTERSECTION_PERCENTAGE"); set => SetProperty("PROP_OCR_AREA_INTERSECTION_PERCENTAGE", value);
        }

        /// <summary>
        /// Validates the model for images covered by OCR text
        /// </summary>
        /// <param name="model">The model being validated</param>
        /// <param name="resList">list of results</param>
        /// <returns>ValidationResult</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // if not enabled, skip it.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            
            // Both thresholds are read from the property store at call time, so values set after
            // Initialize take effect on the next Validate.
            var invalidElements = ValidationUtilities.GetOCRedImages(model, this.MinimumAreaIntersectionPercentage, this.OCRRenderMode);
            // When no matching images are found, the check does not apply. NOT_APPLICABLE is
            // returned instead of PASSED, and no passed entry is written.
            if(!invalidElements.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach(var invalidElement in invalidElements)
            {
                // Only page-content elements get entries, and any other kind in the list is passed
                // over. If none qualify, nothing is added and PASSED is returned.
                if(invalidElement is IPageContentElement)
                {
                    var figure = (IPageContentElement)invalidElement;
                    {

                        result = ValidationResult.USER_VERIFICATION;
                        // Each image gets two separate entries: the first asks about the OCR text
                        // itself, the second about its tag value. For example, three qualifying
                        // images produce six entries.
                        var userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_OCR_TEXT_VALUE, invalidElement, "08-001");
                        resList.Add(userVerify);
                        result = ValidationResult.USER_VERIFICATION;
                        var userVerify2 = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_OCR_TAG_VALUE, invalidElement, "08-002");
                        resList.Add(userVerify2);
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Validate", "Finish");
            return result;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_100";
                // Defaults are written only on the first call, so any value set through these
                // properties before Initialize is overwritten here.
                this.MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                this.OCRRenderMode = DefaultOCRRenderMode;
                // Documents are the elements gathered for this validator.
                getMethod = ValidationUtilities.GetDocuments;
                this.PassedMessage = Validation.Properties.Resources.OCR_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.OCR_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_1_OCR_VALIDATION;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_1_OCR_VALIDATION_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAOCRAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
