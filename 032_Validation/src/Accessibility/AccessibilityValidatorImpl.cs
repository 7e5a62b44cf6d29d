/*
 * Base class for accessibility checks. It runs one check over a model and sums up the outcome.
 * Validate(IModel) gets the relevant elements from getMethod and passes each one to the
 * per-element Validate overload, which subclasses override. It then merges the per-element results
 * into a single result. A check that is turned off returns SKIPPED. A model with no matching
 * elements gets one not-applicable entry. Subclasses set up their profiles in Initialize.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    public class AccessibilityValidatorImpl : ValidatorImpl, IAccessibilityValidator
    {
        public AccessibilityValidatorImpl()
            : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "AccessibilityValidatorImpl", "Begin");
            MatterhornIndex = "";
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "AccessibilityValidatorImpl", "Finish");
        }

        /// <summary>
        /// Every check derived from this class reports the accessibility category.
        /// </summary>
        public virtual ValidatorType Type { get { return ValidatorType.ACCESSIBILITY; } }

        public virtual bool isElementSpecific()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "isElementSpecific", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "isElementSpecific", "Finish");
            // Always true, so the check is treated as running element by element.
            return true; 
        }

        protected string MatterhornIndex { get; set; }

        /// <summary>
        /// Library and class names given to log calls.
        /// </summary>
        protected string sPackageName = "Validation";
        /// <summary>
        /// Read from the runtime type, so log calls in a subclass show the subclass name rather
        /// than this class's.
        /// </summary>
        protected string sClassName { get { return GetType().Name; } }

        /// <summary>
        /// Sets up the profiles and settings of the check; each check overrides it.
        /// </summary>
        public virtual bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Checks one element of the list that getMethod returns; each check overrides it.
        /// </summary>
        public virtual ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            // A subclass that does not override this passes every element, so the model-level call
            // ends with one passed entry.
            return ValidationResult.PASSED;
        }

        public virtual ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "Validate", "Begin");
            ValidationResult returnResult = ValidationResult.PASSED;

            // Turned-off checks add nothing to resList.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> list = getMethod.Invoke(model);
            // A null list and an empty list are handled the same way: one not-applicable entry is
            // added and NOT_APPLICABLE is returned.
            if (list == null || list.Count == 0)
            {
                var tmpAccessibilityObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(tmpAccessibilityObj);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            foreach (IModelElement element in list)
            {
                // A virtual call, so the subclass's per-element check runs here and adds its own
                // entries to resList.
                ValidationResult tmpResult = Validate(element, ref resList);
                // FAILED always wins. Otherwise the later of USER_VERIFICATION and WARNING wins:
                // [USER_VERIFICATION, WARNING] gives WARNING, and [WARNING, USER_VERIFICATION]
                // gives USER_VERIFICATION.
                if (tmpResult == ValidationResult.FAILED)
                    returnResult = ValidationResult.FAILED;
                else if (tmpResult == ValidationResult.USER_VERIFICATION && returnResult != ValidationResult.FAILED)
                    returnResult = ValidationResult.USER_VERIFICATION;
                else if (tmpResult == ValidationResult.WARNING && returnResult != ValidationResult.FAILED)
                    returnResult = ValidationResult.WARNING;
            }       
            // A summary passed entry is added only when no element reported anything else.
            if (returnResult == ValidationResult.PASSED)
            {
                var tmpPassedObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(tmpPassedObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AccessibilityValidatorImpl", "Validate", "Finish");
            return returnResult;
        }
    }
}
