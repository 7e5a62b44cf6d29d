/*
 * Asks the user to confirm the visual layout of each list instead of deciding automatically.
 * Initialize points getMethod at GetLists once. Validate then either reports not applicable for a
 * model without lists, or adds one user-verification entry per list and returns USER_VERIFICATION.
 */
using System.Linq;
using Validation.Properties;
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    internal class OBNERIAListNumberOfItems:AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAListNumberOfItems",
            "Initialize", "Begin");
            // Runs once, so the OBNERIA_2018 key is added only on the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_186";
                getMethod = ValidationUtilities.GetLists;
                NotApplicableMessage = Resources.OBNERIA_LISTS_NOT_APPLICABLE;
                StandardProfile standard = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_F,
                    TestName = Resources.OBNERIA_CHECKPOINT_F2,
                    Description = Resources.OBNERIA_CHECKPOINT_F2_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standard);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
          "OBNERIAListNumberOfItems",
          "Initialize", "Finish");
            return true;
        }

        private ElementType[] _supportedElements = { ElementType.L };

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
         "OBNERIAListNumberOfItems",
         "Validate", "Begin");
            //return result is always USER_VERIFICATION unless input is NOT_APPLICABLE
            ValidationResult retRes = ValidationResult.USER_VERIFICATION;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
  "OBNERIAListNumberOfItems",
  "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // get list elements
            List<IModelElement> listElements = getMethod(model);
            // getMethod is assigned only in Initialize, so Initialize must run before Validate.
            if (!listElements.Any())
            {
                // if none found then 'n/a'
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
      "OBNERIAListNumberOfItems",
      "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            // The foreach casts each element to ITag, so an element that is not a tag would throw
            // InvalidCastException; a model with three lists gets three entries.
            foreach (ITag tag in listElements)
		    {
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_USER_VERIFY_LIST_VISUAL_LAYOUT, tag as ITag));
            }
           
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
     "OBNERIAListNumberOfItems",
     "Validate", "Finish");
            return retRes;
        }
    }
}
