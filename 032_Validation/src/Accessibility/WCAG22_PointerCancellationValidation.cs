/*
 * Checks WCAG 2.2 pointer cancellation by finding every action triggered on mouse down and testing
 * whether its owning element also has a mouse-up action. An owner with one gets a user-verify
 * entry, annotated with descriptions of its mouse-down and mouse-up actions, and an owner without
 * one gets a failed entry. When PDFLibraryDispatcher is set, all calls into the model and
 * ActionBuilder go through it so they run on that dispatcher's thread; otherwise they run
 * directly. CheckMouseUpEvent decides, GetMouseEvents collects, and MouseEventAction turns an
 * action into text.
 */
using LoggerLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG22_PointerCancellationValidation : WCAG2PointerCancellationValidation
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_306";

                getMethod = null;
                NotApplicableMessage = Properties.Resources.WCAG_2_5_2_POINTER_CANCELATION_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Properties.Resources.WCAG_2_5_2_PointerCancellation,
                    Description = Properties.Resources.WCAG_2_5_2_PointerCancellation_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// FAILED sticks once any owner lacks a mouse-up action; otherwise the result is
        /// USER_VERIFICATION if any owner has one. Each mouse-down action is handled separately, so
        /// an owner with several of them gets several entries.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "Validate", "Begin");
            ValidationResult valRes = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Invoke with DispatcherPriority.Send runs the delegate synchronously on the
            // dispatcher's thread, so actions is assigned by the time Invoke returns.
            List<IAction> actions = null;
            if (PDFLibraryDispatcher != null)
            {
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                {
                    actions = ValidationUtilities.GetMouseDownActions(model, this.ActionUtilitiesObj);
                }));
            }
            else
            {
                actions = ValidationUtilities.GetMouseDownActions(model, this.ActionUtilitiesObj);
            }

            // With no mouse-down actions, a not-applicable entry is added, but the return value
            // stays at its initial PASSED.
            if (actions != null && actions.Count > 0)
            {
                // Declared outside the loop but reassigned in both branches below on every pass,
                // so one action's answer never carries into the next.
                bool isMouseUpEvent = false;
                foreach (IAction action in actions)
                {
                    // The owner is read first because it is both tested for a mouse-up action and
                    // attached to whichever entry is created.
                    IModelElement owner = action.GetOwner();
                    if (PDFLibraryDispatcher != null)
                    {
                        PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                        {
                            isMouseUpEvent = CheckMouseUpEvent(action);
                        }));
                    }
                    else
                    {
                        isMouseUpEvent = CheckMouseUpEvent(action);
                    }

                    if (isMouseUpEvent)
                    {
                        // The entry is created before the event lists are gathered so its Comment
                        // can be filled in afterwards. It is added to resList whether or not a
                        // comment is set.
                        ValidationResultObject validationResult = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.WCAG_2_5_2_POINTER_CANCELATION_MU_USER_VERIFY, owner);
                        List<IAction> mouseUpList = new List<IAction>();
                        List<IAction> mouseDownList = new List<IAction>();

                        // Both lists are built inside a single Invoke, so one hop to the
                        // dispatcher thread serves them both.
                        if (PDFLibraryDispatcher != null)
                        {
                            PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                            {
                                mouseDownList = GetMouseEvents(owner, "Mouse Down");
                                mouseUpList = GetMouseEvents(owner, "Mouse Up");
                            }));
                        }
                        else
                        {
                            mouseDownList = GetMouseEvents(owner, "Mouse Down");
                            mouseUpList = GetMouseEvents(owner, "Mouse Up");
                        }

                        // Actions that MouseEventAction cannot describe give an empty string and
                        // are dropped, so each builder holds one line per describable action.
                        StringBuilder mouseDownStrSB = new StringBuilder();
                        foreach (IAction item in mouseDownList)
                        {
                            string actionStr = MouseEventAction(item);
                            if (!String.IsNullOrWhiteSpace(actionStr))
                            {
                                mouseDownStrSB.Append(actionStr);
                                mouseDownStrSB.AppendLine();
                            }
                        }

                        StringBuilder mouseUpStrSB = new StringBuilder();
                        foreach (IAction item in mouseUpList)
                        {
                            string actionStr = MouseEventAction(item);
                            if (!String.IsNullOrWhiteSpace(actionStr))
                            {
                                mouseUpStrSB.Append(actionStr);
                                mouseUpStrSB.AppendLine();
                            }
                        }

                        // The comment is attached only when both sides have at least one described
                        // action. For example, an owner whose only mouse-up action is of an
                        // unhandled kind keeps a bare user-verify entry.
                        if (mouseDownStrSB.Length > 0 && mouseUpStrSB.Length > 0)
                        {
                            validationResult.Comment = string.Format("Mouse Down Event(s):{0} {1} {0} Mouse Up Event(s):{0} {2}", Environment.NewLine, mouseDownStrSB, mouseUpStrSB);
                        }

                        resList.Add(validationResult);
                        // A user-verify result never replaces an earlier FAILED; for example,
                        // failed then user-verify still returns FAILED.
                        if (valRes != ValidationResult.FAILED)
                        {
                            valRes = ValidationResult.USER_VERIFICATION;
                        }
                    }
                    else
                    {
                        // The owner has no mouse-up action, so it is recorded as the element with
                        // the issue and the overall result becomes FAILED regardless of earlier
                        // entries.
                        ValidationResultObject validationResult = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.WCAG_2_5_2_POINTER_CANCELATION_NO_MU_FAILED, owner);
                        resList.Add(validationResult);
                        validationResult.AddElementWithIssue(owner);
                        valRes = ValidationResult.FAILED;
                    }
                }
            }
            else
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "Validate", "Finish");
            return valRes;
        }

        /// <summary>
        /// Describes an action by testing it against the supported action interfaces in order and
        /// taking the first match: sound, JavaScript source, launch or remote go-to file
        /// specification, go-to destination, action name, URI or navigation destination. Any other
        /// kind returns an empty string.
        /// </summary>
        private string MouseEventAction(IAction mouseEvent)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "MouseEventAction", "Begin");
            string actionStr = string.Empty;
            if (mouseEvent is ISoundAction)
            {
                actionStr = (mouseEvent as ISoundAction).GetSound();
            }
            else if (mouseEvent is IJavaScriptAction)
            {
                actionStr = (mouseEvent as IJavaScriptAction).GetJavaScript();
            }
            else if (mouseEvent is ILaunchAction)
            {
                actionStr = (mouseEvent as ILaunchAction).GetFileSpecification();
            }
            else if (mouseEvent is IGoToRAction)
            {
                actionStr = (mouseEvent as IGoToRAction).GetFileSpecification();
            }
            else if (mouseEvent is IGoToAction)
            {
                actionStr = (mouseEvent as IGoToAction).GetDestination().ToString();
            }
            else if (mouseEvent is INamedAction)
            {
                actionStr = (mouseEvent as INamedAction).GetActionName();
            }
            else if (mouseEvent is IURIAction)
            {
                actionStr = (mouseEvent as IURIAction).GetURI();
            }
            else if (mouseEvent is INavigationAction)
            {
                actionStr = (mouseEvent as INavigationAction).GetNavigationDestinationAsString();
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "MouseEventAction", "Finish");
            return actionStr;
        }

        /// <summary>
        /// Decides whether the owner of item offers a mouse-up action. Any A action on the owner
        /// counts at once, whatever its trigger. Otherwise, each non-null value from BuildActionsAA
        /// counts if its own trigger, or the trigger of any action that GetActions returns for it,
        /// is exactly Mouse Up.
        /// </summary>
        private bool CheckMouseUpEvent(IAction item)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "CheckMouseUpEvent", "Begin");
            bool isMouseUpEvent = false;

            IModelElement owner = item.GetOwner();
            // A fresh ActionBuilder is made on each call and given this validator's
            // ActionUtilitiesObj before any building.
            ActionBuilder actionBuilder = new ActionBuilder();
            actionBuilder.ActionUtilitiesObj = ActionUtilitiesObj;
            IAction actionsA = actionBuilder.BuildActionA(owner);
            if (actionsA != null)
            {
                isMouseUpEvent = true;
            }
            else
            {
                Hashtable details = actionBuilder.BuildActionsAA(owner);
                // The loop does not stop at the first match; the result only ever switches from
                // false to true.
                if (details.Count > 0)
                {
                    foreach (IAction value in details.Values)
                    {
                        if (value != null)
                        {
                            if (value.GetTrigger() == "Mouse Up")
                            {
                                isMouseUpEvent = true;
                            }
                            if (ValidationUtilities.GetActions(value).Count(o => o != null && o.GetTrigger() == "Mouse Up") > 0)
                            {
                                isMouseUpEvent = true;
                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "CheckMouseUpEvent", "Finish");
            return isMouseUpEvent;
        }

        /// <summary>
        /// Gathers the actions on element whose trigger equals mouseEvent: the A action if its
        /// trigger matches, each matching value from BuildActionsAA, and the matching actions that
        /// GetActions returns for every non-null value. Unlike CheckMouseUpEvent, this method
        /// filters the A action by trigger.
        /// </summary>
        private List<IAction> GetMouseEvents(IModelElement element, string mouseEvent)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "GetMouseEvents", "Begin");

            List<IAction> actions = new List<IAction>();
            ActionBuilder actionBuilder = new ActionBuilder();
            actionBuilder.ActionUtilitiesObj = this.ActionUtilitiesObj;
            IAction actionA = actionBuilder.BuildActionA(element);

            if (actionA != null && actionA.GetTrigger() == mouseEvent)
            {
                actions.Add(actionA);
            }

            Hashtable details = actionBuilder.BuildActionsAA(element);
            if (details.Count > 0)
            {
                foreach (IAction value in details.Values)
                {
                    if (value != null)
                    {
                        if (value.GetTrigger() == mouseEvent)
                        {
                            actions.Add(value);
                        }
                        // Chained actions are added even when their parent value did not match,
                        // and null entries among them are skipped.
                        actions.AddRange(ValidationUtilities.GetActions(value).Where(o => o != null && o.GetTrigger() == mouseEvent));
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerCancellationValidation", "GetMouseEvents", "Finish");
            return actions;
        }
    }
}
