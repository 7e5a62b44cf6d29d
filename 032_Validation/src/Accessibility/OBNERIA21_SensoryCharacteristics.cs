/*
 * Asks the user to check the document's images by hand under OBNERIA 2021, without measuring
 * anything. Initialize sets the image getter, the messages and the profile, and turns detailed
 * logging off. Validate then fetches the images and adds either one user-verification entry per
 * image or a single summary entry with the count, depending on GenerateDetailedLog. When there are
 * no images, Validate adds a not-applicable entry instead.
 */
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    // OBNERIA21_SensoryCharacteristics
    internal class OBNERIA21_SensoryCharacteristics : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public bool GenerateDetailedLog
        {
            // Stored in the base property bag under GENERATE_DETAILED_LOGS and cast to bool on
            // read; Initialize writes false before Validate reads it.
            get { return (bool)base.GetProperty("GENERATE_DETAILED_LOGS"); }
            set { base.SetProperty("GENERATE_DETAILED_LOGS", value); }
        }

        protected ElementType[] _supportedElements;

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_1";
                // Off by default, so Validate produces the single summary entry unless a caller
                // turns this on.
                GenerateDetailedLog = false;

                getMethod = ValidationUtilities.GetImages;
                PassedMessage = Validation.Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.S508_A,
                    TestName = Validation.Properties.Resources.S508_A_FIGURE,
                    Description = Validation.Properties.Resources.S508_A_FIGURE_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "GetElementSpecificName", "Finish");
            return this._supportedElements;
        }

        /// <summary>
        /// Returns SKIPPED when disabled, and NOT_APPLICABLE with one entry when the getter gives
        /// null or an empty list. Otherwise the result is always USER_VERIFICATION. With detailed
        /// logging, three images give three entries, each tied to its element. Without it, they
        /// give one entry whose message is formatted with the count 3 and has no element.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // getMethod is assigned in Initialize, so Initialize has to run before Validate.
            List<IModelElement> elements = getMethod(model);
            if (elements == null || elements.Count == 0)
            {
                ValidationResultObject res = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);

                resList.Add(res);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            if (GenerateDetailedLog == true)
            {
                foreach (var element in elements)
                {
                    //add an entry for all nodes
                    ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.Non_Contrast_User_Verify_Message, element);
                    resList.Add(entry);
                    result = ValidationResult.USER_VERIFICATION;
                }
            }
            else
            {
                //add a single entry that tells user, "x" number of nodes were found and must be geometricaly checked.
                string message = string.Format(Validation.Properties.Resources.Non_Detailed_Non_Contrast_User_Verify_Message, elements.Count);
                // Passing null as the element leaves the summary entry unattached to any single
                // image.
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry(sID, message, null);
                resList.Add(entry);
                result = ValidationResult.USER_VERIFICATION;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_SensoryCharacteristics", "Validate", "Finish");
            return result;
        }
    }
}
