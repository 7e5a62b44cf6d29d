using System;
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This Class implements WCAG 2.1  1.4.11: Non-text Contrast
    /// </summary>
    class WCAG2NonTextContrast : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Initialize), "Begin");

            // The Initialized flag makes repeat calls harmless; without it a second call would add
            // the WCAG2_1 key to _standardProfiles again, which a dictionary Add rejects.
            if (!Initialized)
            {
                Initialized = true;

                //Set default values:
                _id = "ACCESS_257";

                //Set to image list.
                getMethod = ValidationUtilities.GetImages;

                //Error handling:
                NotApplicableMessage = Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;

                // With detailed logging each image gets its own user-verify entry. Without it one
                // summary entry carries the image count, for example 12 images give one entry
                // showing 12.
                GenerateDetailedLog = true;

                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_4,
                    TestName = Resources.WCAG_2_1_4_11_Non_Text_Contrast,
                    Description = Resources.WCAG_2_1_4_11_Non_Text_Contrast_DESC
                };
                // The profile is keyed by standard, so each validator registers at most one WCAG
                // 2.1 profile.
                _standardProfiles.Add(Standards.WCAG2_1, p);


            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Initialize), "Finish");

            return true;
        }

        /// <summary>
        /// This Validate Method implements the actual validation logic.
        /// </summary>
        /// <param name="model">Represents the PDF Document Model</param>
        /// <param name="resList">Reference parameter List of ValidationResult</param>
        /// <returns>returns ValidationResult</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Validate), "Begin");

            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds nothing to resList.
            if (!Enabled) //dependency property of WCAG 2.1 Profile
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Validate), "Finish");
                return ValidationResult.SKIPPED;
            }
            
            var elementList = getMethod(model);

            // A null or empty image list gives a single not-applicable entry and no user-verify
            // entries.
            if (elementList == null || elementList.Count == 0)
            {
                ValidationResultObject ro = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(ro);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Validate), "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            //The non-text items will need to be validated by a human because automatically determining contrast ratio
            //for elements provided by this profile is nearly impossible to calculate accurately.
            if (GenerateDetailedLog)
            {
                foreach (IModelElement element in elementList)
                {
                    ValidationResultObject r = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.Non_Contrast_User_Verify_Message, element);
                    resList.Add(r);
                    // Any image sets the result to USER_VERIFICATION. The PASSED default is only
                    // returned when the list is not empty but the loop adds nothing.
                    result = ValidationResult.USER_VERIFICATION;
                }
            }
            else
            {
                ValidationResultObject r = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(Resources.Non_Detailed_Non_Contrast_User_Verify_Message, elementList.Count), null);
                resList.Add(r);
                result = ValidationResult.USER_VERIFICATION;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2NonTextContrast), nameof(Validate), "Finish");
            return result;
        }

        /// <summary>
        /// Represents the Detailed Log
        /// </summary>
        public bool GenerateDetailedLog
        {
            get => (bool)GetProperty("GENERATE_DETAILED_LOGS");
            set => SetProperty("GENERATE_DETAILED_LOGS", value);
        }

        /// <summary>
        /// Represents ElementType supported.
        /// </summary>
        protected ElementType[] _supportedElements;
    }
}
