/*
 * Flags every image in the model for manual verification under OBNERIA 2021. Initialize sets the
 * ID ACCESS_346, GetImages as the collector, the messages, the profile, and the detailed-log
 * setting defaulting to true. Validate gathers the images and returns NOT_APPLICABLE with one note
 * if there are none. Otherwise it writes either one user-verify entry per image or a single
 * summary entry, depending on GENERATE_DETAILED_LOGS. Initialize must run before Validate, because
 * Validate calls the getMethod delegate that Initialize assigns.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_FiguresUsePatterns : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        // GetElementSpecificName returns this array unchanged.
        protected ElementType[] _supportedElements;
        public bool GenerateDetailedLog
        {
            get
            {
                // The stored value is unboxed to bool, so it has to be stored as a bool.
                // Initialize does this through the setter.
                return (bool)GetProperty("GENERATE_DETAILED_LOGS");
            }
            set
            {
                SetProperty("GENERATE_DETAILED_LOGS", value);
            }
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_346";

                getMethod = ValidationUtilities.GetImages;
                // Validate reads this setting, so it needs a value before any configuration is loaded.
                GenerateDetailedLog = true;

                PassedMessage = Validation.Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS,
                    TestName = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS_ALTORACUAL,
                    Description = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS_ALTORACUAL_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Initialize", "Finish");
            return true;
        }
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Validate", "Begin");
            var res = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // getMethod is the GetImages delegate set in Initialize, so it is null if Initialize
            // has not run.
            List<IModelElement> metList = getMethod(model);
            // Both a null list and an empty list count as "no images" and produce a single
            // not-applicable note.
            if (metList == null || metList.Count == 0)
            {
                ValidationResultObject notesObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notesObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Detailed mode attaches each image to its own entry. Summary mode reports only how
            // many images there are.
            if (GenerateDetailedLog)
            {
                foreach (IModelElement element in metList)
                {
                    ValidationResultObject userVerifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID,
                                Resources.Non_Contrast_User_Verify_Message, element);
                    resList.Add(userVerifyEntry);
                    // The list is known to be non-empty here, so the loop always leaves res as
                    // USER_VERIFICATION.
                    res = ValidationResult.USER_VERIFICATION;
                }
            }
            else
            {
                ValidationResultObject userVerifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID,
                            String.Format(Resources.Non_Detailed_Non_Contrast_User_Verify_Message, metList.Count), null);
                resList.Add(userVerifyEntry);
                res = ValidationResult.USER_VERIFICATION;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FiguresUsePatterns", "Validate", "Finish");
            // Any enabled run that finds images returns USER_VERIFICATION. PASSED is returned only
            // if the list were non-empty and neither branch ran, which does not happen.
            return res;
        }
    }
}
