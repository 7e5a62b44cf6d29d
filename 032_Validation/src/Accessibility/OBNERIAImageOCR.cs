using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAImageOCR : PDFUAOCRAccessibility
    {
        #region Implementation of IValidator

        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImageOCR", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                this._id = "ACCESS_176";
                // The area-intersection threshold and the render mode are reset to the class
                // defaults on first initialization, so values assigned before Initialize are
                // overwritten.
                MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                OCRRenderMode = DefaultOCRRenderMode;
                // The getter returns document objects, so the check is fed whole documents rather
                // than individual images or tags.
                getMethod = ValidationUtilities.GetDocuments;
                PassedMessage = Resources.OCR_PASSED;
                NotApplicableMessage = Resources.OCR_NOT_APPLICABLE;

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_I,
                    TestName = Resources.OBNERIA_CHECKPOINT_I2,
                    Description = Resources.OBNERIA_CHECKPOINT_I2_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImageOCR", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
