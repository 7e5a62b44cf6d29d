/*
 * Reports the WCAG 2.2 focus-not-obscured test as not applicable for every document. It inspects
 * nothing in the model, and when enabled it always writes exactly one not-applicable entry.
 */
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class WCAG22_FocusNotObscured : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region init
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");

            // Setup runs once. The profile is filed under checkpoint WCAG_2_2_4 with the
            // WCAG_2_4_11 test name and description from WCAG22_Resources.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_289";
                getMethod = null;
                NotApplicableMessage = WCAG22_Resources.FocusNotObscured_NOT_APPLICABLE;

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_4,
                    TestName = WCAG22_Resources.WCAG_2_4_11_FocusNotObscured,
                    Description = WCAG22_Resources.WCAG_2_4_11_FocusNotObscured_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            }

            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
        #endregion
        /// <summary>
        /// A disabled check returns SKIPPED and adds nothing. An enabled one adds one entry built
        /// from sID and NotApplicableMessage, so Initialize must run first for the WCAG 2.2 message
        /// to be in place.
        /// </summary>
        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // result starts as NOT_APPLICABLE and nothing reassigns it, so that is the only status
            // besides SKIPPED this method can return.
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
                return ValidationResult.SKIPPED;
            }
            // resList is passed by ref but is only appended to; the caller keeps the same list
            // object.
            ValidationResultObject resObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(resObject);

            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return result;
        }
    }
}
