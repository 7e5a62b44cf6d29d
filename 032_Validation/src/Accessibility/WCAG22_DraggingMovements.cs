/*
 * Flags elements whose mouse-down and mouse-up actions both carry JavaScript, for the user to
 * verify under the WCAG 2.2 dragging-movements test. Validate starts from the actions
 * ValidationUtilities.GetMouseDownActions returns. For each one, CheckMouseUpEvent decides whether
 * the action's owner also has a mouse-up trigger. GetMouseEvents then collects the owner's
 * mouse-down and mouse-up actions, and MouseEventAction pulls their script text. Calls that read
 * the model run through PDFLibraryDispatcher when one is set, and directly otherwise. If no
 * element yields scripts on both sides, one not-applicable entry is written instead.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;
using System;
using System.Text;

namespace Validation.Accessibility
{
    internal class WCAG22_DraggingMovements : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region init
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");

            // First call only: sets the id, clears getMethod and picks the not-applicable text. It
            // then adds the profile, filed under checkpoint WCAG_2_5_2 with the WCAG_2_5_7
            // dragging test name and description.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_288";
                getMethod = null;
                NotApplicableMessage = WCAG22_Resources.DraggingMovements_NOT_APPLICABLE;

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_5_2,
                    TestName = WCAG22_Resources.WCAG_2_5_7_DraggingMovements,
                    Description = WCAG22_Resources.WCAG_2_5_7_DraggingMovements_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            }

            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
        #endregion

        /// <summary>
        /// Returns SKIPPED with no entry when disabled. Returns USER_VERIFICATION when at least one
        /// entry was added, and otherwise NOT_APPLICABLE with one not-applicable entry. All entries
        /// are appended to the caller's resList.
        /// </summary>
        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IAction> Actions = null;
            // Dispatcher.Invoke is synchronous, so Actions is assigned by the time the next check
            // reads it. The same holds for every captured local that is set inside an Invoke
            // below.
            if (PDFLibraryDispatcher != null)
            {
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(() =>
                {
                    Actions = ValidationUtilities.GetMouseDownActions(model, ActionUtilitiesObj);
                }));
            }
            else
            {
                Actions = ValidationUtilities.GetMouseDownActions(model, ActionUtilitiesObj);
            }
            // A null or empty action list skips the loop and falls through to the not-applicable
            // entry.
            if (Actions != null && Actions.Count > 0)
            {
                // Declared outside the loop, but reassigned for every action before it is read, so
                // no value carries over between iterations.
                bool isMouseUpEvent = false;
                foreach (IAction action in Actions)
                {
                    // The owner element is what gets searched for mouse events, and it is the
                    // element the user-verify entry refers to.
                    IModelElement element = action.GetOwner();                               
                    if (PDFLibraryDispatcher != null)
                    {
                        PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(() =>
                        {
                            isMouseUpEvent = CheckMouseUpEvent(action);
                        }));
                    }
                    else
                    {
                        isMouseUpEvent = CheckMouseUpEvent(action);
                    }
                    // Entries are added per qualifying mouse-down action, not per element. An
                    // element that owns several of the returned actions can therefore appear more
                    // than once.
                    if (isMouseUpEvent)
                    {
                        List<IAction> mouseUpList = new List<IAction>();
                        List<IAction> mouseDownList = new List<IAction>();
                        if (PDFLibraryDispatcher != null)
                        {
                            PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(() =>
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
                        // Only JavaScript actions contribute text. Each non-blank script is
                        // appended followed by a newline; other action kinds and blank scripts add
                        // nothing.
                        StringBuilder sbMouseDown = new StringBuilder();
                        foreach (IAction mouseDownEvent in mouseDownList)
                        {
                            string mouseEventAction = MouseEventAction(mouseDownEvent);
                            if (!string.IsNullOrWhiteSpace(mouseEventAction))
                            {
                                sbMouseDown.Append(mouseEventAction);
                                sbMouseDown.AppendLine();
                            }
                        }  
                        
                        StringBuilder sbMouseUp = new StringBuilder();
                        foreach (IAction mouseUpEvent in mouseUpList)
                        {
                            string mouseEventAction = MouseEventAction(mouseUpEvent);
                            if (!string.IsNullOrWhiteSpace(mouseEventAction))
                            {
                                sbMouseUp.Append(mouseEventAction);
                                sbMouseUp.AppendLine();
                            }
                        }

                        // Both sides must have script text. An element whose mouse-down or
                        // mouse-up actions carry no JavaScript is not reported.
                        if (sbMouseDown.Length > 0 && sbMouseUp.Length > 0)
                        {
                            ValidationResultObject resObject = ValidationUtilities.CreateUserVerifyEntry(sID, WCAG22_Resources.DraggingMovements_User_Verify, element);
                            // Example: with one down script a() and one up script b(), the comment
                            // is "Mouse Down Event(s):", newline, " a()", newline, " ", newline, "
                            // Mouse Up Event(s):", newline, " b()", newline.
                            resObject.Comment = string.Format("Mouse Down Event(s):{0} {1} {0} Mouse Up Event(s):{0} {2}", Environment.NewLine, sbMouseDown, sbMouseUp);
                            resList.Add(resObject);
                            result = ValidationResult.USER_VERIFICATION;
                        }     
                    }
                }               
            }
           
            // result is USER_VERIFICATION here only if some element produced both scripts.
            // Otherwise one not-applicable entry stands for the whole document and the result is
            // set to NOT_APPLICABLE.
            if (result != ValidationResult.USER_VERIFICATION)
            {

                ValidationResultObject resObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObject);

                ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
                result = ValidationResult.NOT_APPLICABLE;
            }
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return result;
        }

        /// <summary>
        /// Returns the script of a JavaScript action and an empty string for any other action type.
        /// A null from GetJavaScript passes through and is caught by the IsNullOrWhiteSpace checks
        /// in Validate.
        /// </summary>
        private string MouseEventAction(IAction mouseEvent)
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            string action = string.Empty;
            if (mouseEvent is IJavaScriptAction)
            {                
                action = ((IJavaScriptAction)mouseEvent).GetJavaScript();
            }
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return action;
        }

        /// <summary>
        /// Decides from the action's owner, not from the action itself. Any non-null result from
        /// BuildActionA counts as a mouse-up, whatever its trigger. Only when it is null are the
        /// BuildActionsAA values, and the actions ValidationUtilities.GetActions finds under each,
        /// searched for the exact, case-sensitive trigger "Mouse Up".
        /// </summary>
        private bool CheckMouseUpEvent(IAction item)
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            bool isMouseUpEvent = false;
            IModelElement element = item.GetOwner();
            ActionBuilder actionBuilder = new ActionBuilder() { ActionUtilitiesObj = ActionUtilitiesObj };
            IAction mUpAction = actionBuilder.BuildActionA(element);
            if (mUpAction != null)
            {
                isMouseUpEvent = true;
            }
            else
            {
                Hashtable actions = actionBuilder.BuildActionsAA(element);
                if (actions.Count > 0)
                {
                    // The scan does not stop at the first match. Null entries in the table and in
                    // the nested lists are skipped.
                    foreach (IAction action in actions.Values)
                    {
                        if (action != null)
                        {
                            if (action.GetTrigger() == "Mouse Up")
                            {
                                isMouseUpEvent = true;
                            }
                            if (ValidationUtilities.GetActions(action).Where(o => o != null && o.GetTrigger() == "Mouse Up").Count() > 0)
                            {
                                isMouseUpEvent = true;
                            }                       
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");

            return isMouseUpEvent;
        }

        /// <summary>
        /// Collects the owner's actions whose trigger equals mouseEvent exactly. It takes the
        /// BuildActionA result first, then each non-null BuildActionsAA value and its nested
        /// actions from ValidationUtilities.GetActions. Unlike CheckMouseUpEvent, it checks the
        /// BuildActionA result against the trigger and always reads the table.
        /// </summary>
        private List<IAction> GetMouseEvents(IModelElement element, string mouseEvent)
        {
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            List<IAction> mouseEvents = new List<IAction>();
            ActionBuilder actionBuilder = new ActionBuilder() { ActionUtilitiesObj = ActionUtilitiesObj };
            IAction action = actionBuilder.BuildActionA(element);
            if (action != null && action.GetTrigger() == mouseEvent)
            {
                mouseEvents.Add(action);
            }
            // Hashtable enumeration order is unspecified, so the order of matches taken from the
            // table, and with it the order of scripts in the comment, is not fixed.
            Hashtable actions = actionBuilder.BuildActionsAA(element);
            if (actions.Count > 0)
            {
                foreach (IAction parentAction in actions.Values)
                {
                    if (parentAction != null)
                    {
                        if (parentAction.GetTrigger() == mouseEvent)
                        {
                            mouseEvents.Add(parentAction);
                        }
                        // The "is IAction" test also drops null entries, because "is" is false for
                        // null.
                        mouseEvents.AddRange(ValidationUtilities.GetActions(parentAction).Where(o => o is IAction && o.GetTrigger() == mouseEvent));
                    }
                }
            }
            ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return mouseEvents;
        }
    } 
}
