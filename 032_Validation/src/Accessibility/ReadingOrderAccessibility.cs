/*
 * Adds a reading-order check that never inspects content. When enabled, Validate adds one
 * user-verification entry covering the whole model and returns USER_VERIFICATION, leaving the
 * judgement to a person. Initialize registers the identifier and the S508 profile once, guarded by
 * the Initialized flag.
 */
using System.Collections.Generic;

using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    using IModel = CyviDor.Model.IModel;

    #region ReadingOrderAccessibility class
    internal class ReadingOrderAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Fields
        // user verification messages
        protected string _userVerifyMessage = Resources.USER_VERIFY_CORRECT_READING_ORDER;
        #endregion

        #region Implementation of IValidator
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "ReadingOrderAccessibility", "Initialize", "Begin");

            // The guard keeps the S508 profile from being added twice on repeated calls; the
            // method returns true either way.
            if (!Initialized)
            {
                Initialized = true;

                this._id = "ACCESS_23";

                StandardProfile standardProfile       = new StandardProfile();
                standardProfile.StandardCategory      = Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName          = Resources.S508;
                standardProfile.CheckpointName        = Resources.S508_D;
                standardProfile.TestName              = Resources.S508_D_CORRECT_READING_ORDER;
                standardProfile.Description           = Resources.S508_D_CORRECT_READING_ORDER_DESC;
                this._standardProfiles.Add(Standards.S508, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "ReadingOrderAccessibility", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ReadingOrderAccessibility", "Validate", "Begin");

            ValidationResult retVal = ValidationResult.USER_VERIFICATION;

            // When disabled, no entry is added.
            if (! Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "ReadingOrderAccessibility", "Validate", "Finish");

                return ValidationResult.SKIPPED;
            }

            // The entry is tied to the model as a whole rather than to any single element.
            ValidationResultObject resObj = ValidationUtilities.CreateUserVerifyEntry(sID, _userVerifyMessage, model);

            resList.Add(resObj);

            ActionLogger.GetInstance.Log("Validation", "ReadingOrderAccessibility", "Validate", "Finish");

            return retVal;
        }
        #endregion
    }
    #endregion
}
