/*
 * Checks each action that has a mouse-down trigger for a matching release on its owner element.
 * Validate first collects the mouse-down actions from the model. For each one, CheckMouseUpEvent
 * looks at the owner's A action and AA actions. A found mouse-up gives a user-verify entry, whose
 * comment lists the descriptions that GetMouseEvents and MouseEventAction build for both triggers;
 * none found gives a failed entry. With no mouse-down actions only a not-applicable entry is
 * added. Every PDF library call goes through PDFLibraryDispatcher.Invoke at Send priority when a
 * dispatcher is set, and runs directly otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This Class implements WCAG 2.2.5 1.2: Pointer Cancellation
    /// </summary>
    class WCAG2PointerCancellationValidation : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(Initialize), "Begin");

            if (!Initialized)
            {
                Initialized = true;

                //Set default values:
                _id = "ACCESS_248";

                getMethod = null;

                //Error handling:
                NotApplicableMessage = Resources.WCAG_2_5_2_POINTER_CANCELATION_NOT_APPLICABLE;


                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_5_2,
                    TestName = Resources.WCAG_2_5_2_PointerCancellation,
                    Description = Resources.WCAG_2_5_2_PointerCancellation_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, p);


            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(Initialize), "Finish");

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
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(Validate), "Begin");

            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled) //dependency property of WCAG 2.1 Profile
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(Validate), "Finish");
                return ValidationResult.SKIPPED;
            }

            // Dispatcher.Invoke runs the delegate synchronously, so this list is already filled
            // when it is tested just below, whichever branch ran.
            List<IAction> mouseDownActions = null;

            if (PDFLibraryDispatcher != null)
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                {
                    mouseDownActions = ValidationUtilities.GetMouseDownActions(model, ActionUtilitiesObj);
                }));
            else
                mouseDownActions = ValidationUtilities.GetMouseDownActions(model, ActionUtilitiesObj);


            //Ensure that Actions exist that have a mouse down event. Otherwise, this check is N/A.
            if (mouseDownActions != null && mouseDownActions.Count > 0)
            {
                //Filter actions to Annotations and other objects
                bool isMouseUpEvent = false;

                // Each mouse-down action is judged on its own, so an owner element with two
                // mouse-down actions gets two entries in resList.
                foreach (IAction item in mouseDownActions)
                {

                    // The owner is read outside the dispatcher call and used both for the mouse-up
                    // check and as the element attached to the entry.
                    IModelElement element = item.GetOwner();

                    if (PDFLibraryDispatcher != null)
                    {
                        PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                        {
                            isMouseUpEvent = CheckMouseUpEvent(item);

                        }));
                    }
                    else
                        isMouseUpEvent = CheckMouseUpEvent(item);

                    // True when the owner has any A action, or an AA action or nested action whose
                    // trigger is exactly "Mouse Up"; see CheckMouseUpEvent.
                    if (isMouseUpEvent)
                    {
                        //Create user verify and log it.
                        ValidationResultObject r = ValidationUtilities.CreateUserVerifyEntry(sID,
                        Resources.WCAG_2_5_2_POINTER_CANCELATION_MU_USER_VERIFY, element);

                        List<IAction> mouseUpList = new List<IAction>();

                        List<IAction> mouseDownList = new List<IAction>();

                        if (PDFLibraryDispatcher != null)
                        {
                            PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                            {
                                mouseDownList = GetMouseEvents(element, "Mouse Down");

                                mouseUpList = GetMouseEvents(element, "Mouse Up");
                            }));
                        }
                        else
                        {
                            mouseDownList = GetMouseEvents(element, "Mouse Down");

                            mouseUpList = GetMouseEvents(element, "Mouse Up");
                        }

                        // Only non-blank descriptions are appended, one per line, so actions whose
                        // type MouseEventAction does not recognise add nothing here.
                        StringBuilder mouseDownEvents = new StringBuilder();

                        foreach (var md in mouseDownList)
                        {
                            string action = MouseEventAction(md);
                            if (!string.IsNullOrWhiteSpace(action))
                            {
                                mouseDownEvents.Append(action);
                                mouseDownEvents.AppendLine();
                            }
                        }

                        StringBuilder mouseUpEvents = new StringBuilder();

                        foreach (var mu in mouseUpList)
                        {
                            string action = MouseEventAction(mu);
                            if (!string.IsNullOrWhiteSpace(action))
                            {
                                mouseUpEvents.Append(action);
                                mouseUpEvents.AppendLine();
                            }
                        }

                        // The comment is set only when both sides have text. For example, a
                        // mouse-down JavaScript action and a mouse-up URI action give a comment
                        // listing both. If the only mouse-up action is of an unrecognised type,
                        // mouseUpEvents stays empty and the entry has no comment.
                        if (mouseDownEvents.Length > 0 && mouseUpEvents.Length > 0)
                            r.Comment = $"Mouse Down Event(s):{Environment.NewLine} {mouseDownEvents} {Environment.NewLine} Mouse Up Event(s):{Environment.NewLine} {mouseUpEvents}";

                        // The entry is added whether or not a comment was attached.
                        resList.Add(r);

                        // A user-verify entry never replaces an earlier FAILED result, so the
                        // returned value follows the worst action in the list.
                        if (result != ValidationResult.FAILED)
                            result = ValidationResult.USER_VERIFICATION;
                    }
                    else
                    {
                        //Create Fail entry to ApplyError and log it.
                        ValidationResultObject r = ValidationUtilities.CreateFailedEntry(sID,
                         Resources.WCAG_2_5_2_POINTER_CANCELATION_NO_MU_FAILED, element);
                        resList.Add(r);

                        //since we have moved all validators to outside the validate method for multithreading, we need to explicitly update this failed element so that will get added to the ValidationResultsObject
                        r.AddElementWithIssue(element);

                        // Once any action fails, FAILED is kept, because the user-verify branch
                        // above only sets its value when the result is not FAILED.
                        result = ValidationResult.FAILED;
                    }
                }
            }
            else
            {
                // This not-applicable entry is the only record added when the model has no
                // mouse-down actions; result is not changed here.
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
            }
            


            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(Validate), "Finish");
            return result;
        }

        /// <summary>
        /// Gets the description of a mouse event Action.
        /// </summary>
        /// <param name="mouseEvent">IAction mouse event.</param>
        /// <returns>string</returns>
        private string MouseEventAction(IAction mouseEvent)
        {
            // Returns a text description that depends on the action's type: sound data, script
            // text, file specification, destination text, action name, URI or navigation
            // destination. The first matching type check wins, and any other type leaves the empty
            // string, which Validate then skips.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(MouseEventAction), "Begin");

            string action = string.Empty;
            if (mouseEvent is ISoundAction)
            {
                action = ((ISoundAction)mouseEvent).GetSound();
            }
            else if (mouseEvent is IJavaScriptAction)
            {
                action = ((IJavaScriptAction)mouseEvent).GetJavaScript();
            }
            else if (mouseEvent is ILaunchAction)
            {
                action = ((ILaunchAction)mouseEvent).GetFileSpecification();

            }
            else if (mouseEvent is IGoToRAction)
            {
                action = ((IGoToRAction)mouseEvent).GetFileSpecification();
            }
            else if (mouseEvent is IGoToAction)
            {
                action = ((IGoToAction)mouseEvent).GetDestination().ToString();
            }
            else if (mouseEvent is INamedAction)
            {
                action = ((INamedAction)mouseEvent).GetActionName();
            }
            else if (mouseEvent is IURIAction)
            {
                action = ((IURIAction)mouseEvent).GetURI();
            }
            else if (mouseEvent is INavigationAction)
            {
                action = ((INavigationAction)mouseEvent).GetNavigationDestinationAsString();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(MouseEventAction), "Finish");

            return action;
        }

        /// <summary>
        /// Checks whether the owner of an Action has a Mouse Up Event
        /// </summary>
        /// <param name="item">IAction item</param>
        /// <returns>bool</returns>
        private bool CheckMouseUpEvent(IAction item)
        {
            // Builds the owner's A action first. Any non-null A action counts as a mouse-up
            // without its trigger being read. Only when there is no A action are the AA actions
            // built; then an AA entry counts if its own trigger, or the trigger of any non-null
            // action that ValidationUtilities.GetActions returns for it, is exactly "Mouse Up".
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(CheckMouseUpEvent), "Begin");

            bool mouseUp = false;

            IModelElement element = item.GetOwner();

            // A new builder is made on each call; it shares this validator's ActionUtilitiesObj so
            // actions are resolved the same way Validate collected them.
            ActionBuilder actionBuilder = new ActionBuilder();
            actionBuilder.ActionUtilitiesObj = ActionUtilitiesObj;

            IAction actionA = actionBuilder.BuildActionA(element);

            if (actionA != null)
            {
                mouseUp = true;
            }
            else
            {
                //Retrieve final actions
                var actionAA = actionBuilder.BuildActionsAA(element);
                // An empty AA collection leaves mouseUp false.
                if (actionAA.Count > 0)
                {
                    foreach (IAction nested in actionAA.Values)
                    {
                        if (nested != null)
                        {
                            if (nested.GetTrigger() == "Mouse Up")
                                mouseUp = true;

                            // The loop continues after a match, but mouseUp only ever changes from
                            // false to true, so extra matches do not change the answer.
                            if (ValidationUtilities.GetActions(nested).Count((o) => o != null && o.GetTrigger() == "Mouse Up") > 0)
                            {
                                mouseUp = true;
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(CheckMouseUpEvent), "Finish");

            return mouseUp;
        }

        /// <summary>
        /// Gets all Mouse Events of the given trigger for an Element.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="mouseEvent">The trigger name of the mouse event.</param>
        /// <returns>List of IAction</returns>
        private List<IAction> GetMouseEvents(IModelElement element, string mouseEvent)
        {
            // Gathers every action on the element whose trigger equals mouseEvent exactly. Unlike
            // CheckMouseUpEvent, it reads the A action's trigger and also scans the AA actions
            // even when an A action exists. The results come in order: the A action, then each AA
            // action followed by its matching nested actions.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(GetMouseEvents), "Begin");

            List<IAction> mouseEvents = new List<IAction>();

            ActionBuilder actionBuilder = new ActionBuilder();
            actionBuilder.ActionUtilitiesObj = ActionUtilitiesObj;
            IAction actionA = actionBuilder.BuildActionA(element);

            if (actionA != null)
            {
                if (actionA.GetTrigger() == mouseEvent)
                {
                    mouseEvents.Add(actionA);
                }
            }

            //Retrieve final actions
            var actionAA = actionBuilder.BuildActionsAA(element);
            if (actionAA.Count > 0)
            {
                foreach (IAction action in actionAA.Values)
                {
                    if (action != null)
                    {
                        if (action.GetTrigger() == mouseEvent)
                        {
                            mouseEvents.Add(action);
                        }

                        // Null entries in the nested list are dropped before the trigger
                        // comparison.
                        mouseEvents.AddRange(ValidationUtilities.GetActions(action).Where((o) => o != null && o.GetTrigger() == mouseEvent));
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerCancellationValidation), nameof(GetMouseEvents), "Finish");

            return mouseEvents;
        }
    }
}
