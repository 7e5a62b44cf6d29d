/*
 * Flags every mouse-enter action in the document for user verification under WCAG 2.1 content on
 * hover or focus. Validate collects the actions with ValidationUtilities.GetMouseEnterActions,
 * marshalled onto PDFLibraryDispatcher when one is set. It adds one user-verify entry per action,
 * pointing at the action's owner, or a single not-applicable entry when there are none. Initialize
 * must run first so that the not-applicable message and the profile are in place.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2ContentHoverOfFocus : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_258";
                // Left null because Validate gathers its actions directly rather than through the
                // fetch delegate.
                getMethod = null;
                NotApplicableMessage = Validation.Properties.Resources.WCAG2_1_FOCUS_OR_HOVER_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_13_Content_on_Hover,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_13_Content_on_Hover_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Begin");
            ValidationResult _overAllStatus = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IAction> lstMouseEnterActions = null;
            // Dispatcher.Invoke runs the lambda synchronously at Send priority on the dispatcher's
            // thread, so lstMouseEnterActions is assigned before the check below reads it. Without
            // a dispatcher, the fetch runs on the calling thread.
            if (PDFLibraryDispatcher != null)
            {
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => { lstMouseEnterActions = ValidationUtilities.GetMouseEnterActions(model, ActionUtilitiesObj); }));
            }
            else
            {
                lstMouseEnterActions = ValidationUtilities.GetMouseEnterActions(model, ActionUtilitiesObj);
            }
            // A null list and an empty list are treated alike. Both lead to the not-applicable
            // entry.
            if (lstMouseEnterActions != null && lstMouseEnterActions.Count > 0)
            {
                foreach (IAction a in lstMouseEnterActions)
                {
                    // Each action gets its own entry tied to the element that owns it, so an
                    // element with 2 mouse-enter actions produces 2 entries.
                    ValidationResultObject resultObjUserVerify = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.Content_Hover_User_Verify, a.GetOwner());
                    resList.Add(resultObjUserVerify);
                    _overAllStatus = ValidationResult.USER_VERIFICATION;
                }
            }
            else
            {
                // The not-applicable entry is logged, but the status returned in this branch is
                // still the initial PASSED.
                ValidationResultObject resultObjNA = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObjNA);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
            return _overAllStatus;
        }
    }
}
