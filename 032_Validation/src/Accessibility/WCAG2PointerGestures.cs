/*
 * Reports RichMedia and FileAttachment annotations, and document JavaScript and Launch actions, at
 * the severity stored in TreatFoundElementsAs. The model-level Validate stops early with a single
 * entry when that setting is NOT_APPLICABLE or PASSED. Otherwise it filters the annotations by
 * subtype and passes each one to the element overload, then passes each JavaScript and Launch
 * action to the action overload. Both overloads add one entry per item and return the setting.
 * Because every item returns the same setting, the overall result becomes that setting once
 * anything is found and stays NOT_APPLICABLE when nothing is.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This Class implements WCAG 2.2.5 1.1: Pointer Gestures
    /// </summary>
    class WCAG2PointerGestures : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Initialize), "Begin");

            if (!Initialized)
            {
                // Initialize sets TreatFoundElementsAs to USER_VERIFICATION on its first run, so
                // found items become user-verify entries unless the property is changed
                // afterwards.
                Initialized = true;

                //Set default values:
                _id = "ACCESS_256";

                //Cast the list.
                getMethod = ValidationUtilities.GetAnnotations;

                //Set NA message.
                NotApplicableMessage = Resources.RICHMEDIA_FILEATTACHMENT_NOT_APPLICABLE;

                //Set passed message.
                PassedMessage = Resources.RICHMEDIA_FILEATTACHMENT_PASSED;
                //Set property
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                //Standard Profile Information:
                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_5_2,
                    TestName = Resources.WCAG_2_2_5_1_Pointer_Gestures,
                    Description = Resources.WCAG_2_2_5_1_Pointer_Gestures_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, p);


            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Initialize), "Finish");

            return true;
        }

        /// <summary>
        /// Constructor.  Sets default property values.
        /// </summary>
        public WCAG2PointerGestures()
        {
            // Starting with Initialized false lets the first Initialize call run the setup block.
            Initialized = false;


        } //!WCAG2_PointerGestures()

        //properties
        public ValidationResult TreatFoundElementsAs
        {
            // The setting is kept in the shared property store under its key, so the cast assumes
            // a ValidationResult was stored there.
            get => (ValidationResult)GetProperty("TREAT_RICHMEDIA_AND_FILEATTACHMENT_AS");
            set => SetProperty("TREAT_RICHMEDIA_AND_FILEATTACHMENT_AS", value);
        }

        #region Validator Methods
        /// <summary>
        /// This Validate Method implements the actual validation logic.
        /// </summary>
        /// <param name="action">Represents the Action found in the document</param>
        /// <param name="resList">Reference parameter List of ValidationResult</param>
        /// <returns>returns ValidationResult</returns>
        protected ValidationResult Validate(IAction action, ref List<ValidationResultObject> resList)
        {
            // Builds one entry for a found action. The message is formatted from the action's type
            // and trigger, and the entry is attached to the action's owner element.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Begin");

            ValidationResultObject r = null;

            string msg = string.Format(Resources.RICHMEDIA_FILEATTACHMENT_ACTION_MSG, action.GetActionType(), action.GetTrigger());

            // Only FAILED, USER_VERIFICATION and WARNING create an entry. Any other setting leaves
            // r null, so nothing is added, although the setting is still returned.
            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED:
                    r = ValidationUtilities.CreateFailedEntry(sID, msg, action.GetOwner());
                    break;
                case ValidationResult.USER_VERIFICATION:
                    r = ValidationUtilities.CreateUserVerifyEntry(sID, msg, action.GetOwner());
                    break;
                case ValidationResult.WARNING:
                    r = ValidationUtilities.CreateWarningEntry(sID, msg, action.GetOwner());
                    break;
                default:
                    break;
            }
            

            if (r != null)
            {
                // Launch actions carry their file specification and JavaScript actions their
                // script text as the entry comment. Other action types get no comment.
                if (action is ILaunchAction)
                {
                    r.Comment = ((ILaunchAction)action).GetFileSpecification();
                }
                else if (action is IJavaScriptAction)
                {
                    r.Comment = ((IJavaScriptAction)action).GetJavaScript();
                }

                resList.Add(r);
            }
                

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");

            // The configured value is returned rather than one derived from the action, so the
            // caller's totals follow the setting.
            return TreatFoundElementsAs;
        }

        //Type is based upon config file settings.
        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            // Precondition: element must be an IAnnotation, because GetSubtype is called on the
            // cast result. The model-level Validate only passes annotations already filtered by
            // subtype. The entry message names the annotation's subtype, and the same severity
            // switch as the action overload applies.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Begin");

            var i = element as IAnnotation;

            ValidationResultObject r = null;

            string msg = string.Format(Resources.RICHMEDUA_FILEATTACHMENT_MSG, i.GetSubtype());

            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED:
                    r = ValidationUtilities.CreateFailedEntry(sID, msg, element);
                    break;
                case ValidationResult.USER_VERIFICATION:
                    r = ValidationUtilities.CreateUserVerifyEntry(sID, msg, element);
                    break;
                case ValidationResult.WARNING:
                    r = ValidationUtilities.CreateWarningEntry(sID, msg, element);
                    break;
                default:
                    break;
            }

            if (r != null)
            {
                resList.Add(r);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");

            return TreatFoundElementsAs;
        }

        /*
         * See if there is an annotation which is a "RichMedia" or a "FileAttachment",
         * and see if there are JavaScript or Launch actions in the document.
         */
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            // Starts at NOT_APPLICABLE so that a document with no matching annotations or actions
            // ends up reported as not applicable.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Begin");

            ValidationResult result = ValidationResult.NOT_APPLICABLE;

            if (!Enabled) //dependency property of WCAG 2.1 Profile
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");
                return ValidationResult.SKIPPED;
            }

            //Check if there are any annotations that need to be checked.
            if (TreatFoundElementsAs == ValidationResult.NOT_APPLICABLE)
            {
                // With the setting at NOT_APPLICABLE the document is not scanned at all, and one
                // not-applicable entry is the whole report.
                ValidationResultObject r = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(r);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            else if (TreatFoundElementsAs == ValidationResult.PASSED) //Check if the in Config File it's set to Passed.
            {
                // Likewise, a PASSED setting reports a pass without looking at any annotation or
                // action.
                ValidationResultObject r = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(r);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");
                return ValidationResult.PASSED;
            }

            //Find any Annotations in the document that are applicable.
            IEnumerable<IModelElement> eles = getMethod(model).Cast<IAnnotation>().Where((IAnnotation annot) => _multimediaAnnotations.Contains(annot.GetSubtype())).Select<IAnnotation, IModelElement>((IAnnotation annot) => annot);

            //Call the validate method and update results appropriately.
            foreach (IModelElement element in eles)
            {
                // Only annotations whose subtype exactly matches an entry in
                // _multimediaAnnotations reach this call, so other annotation kinds add nothing.
                ValidationResult validationRes = Validate(element, ref resList);

                // FAILED always wins, and USER_VERIFICATION or WARNING overwrite anything but
                // FAILED. For example, with the setting at WARNING and two FileAttachment
                // annotations, result goes from NOT_APPLICABLE to WARNING on the first and stays
                // there.
                if (validationRes == ValidationResult.FAILED)
                    result = ValidationResult.FAILED;
                else if (validationRes == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                    result = ValidationResult.USER_VERIFICATION;
                else if (validationRes == ValidationResult.WARNING && result != ValidationResult.FAILED)
                    result = ValidationResult.WARNING;

            }

            //find any javascripts at the document level that could link to a RichMedia or FileAatachment object.

            var actionsList = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);

            // A null or empty action list is skipped, so a document without JavaScript leaves
            // result unchanged.
            if (actionsList != null && actionsList.Count > 0)
            {
                foreach (var action in actionsList)
                {
                    ValidationResult validationRes = Validate(action, ref resList);
                    if (validationRes == ValidationResult.FAILED)
                        result = ValidationResult.FAILED;
                    else if (validationRes == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                        result = ValidationResult.USER_VERIFICATION;
                    else if (validationRes == ValidationResult.WARNING && result != ValidationResult.FAILED)
                        result = ValidationResult.WARNING;

                }
            }


            // The same list variable is reused for Launch actions, which are reported and combined
            // into result exactly like the JavaScript actions.
            actionsList = ValidationUtilities.GetLaunchActions(model, ActionUtilitiesObj, PDFLibraryDispatcher);

            if (actionsList != null && actionsList.Count > 0)
            {
                foreach (var action in actionsList)
                {
                    ValidationResult validationRes = Validate(action, ref resList);
                    if (validationRes == ValidationResult.FAILED)
                        result = ValidationResult.FAILED;
                    else if (validationRes == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                        result = ValidationResult.USER_VERIFICATION;
                    else if (validationRes == ValidationResult.WARNING && result != ValidationResult.FAILED)
                        result = ValidationResult.WARNING;

                }
            }

            //Check if the result is passed. If so we need to report it here.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject r = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(r);
            }
            else if (result == ValidationResult.NOT_APPLICABLE) //Check if the result is N/A. If so we need to report it here.
            {
                // Reached when nothing matched, or when the setting is outside FAILED,
                // USER_VERIFICATION and WARNING, so no severity ever replaced the starting
                // NOT_APPLICABLE.
                ValidationResultObject r = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(r);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PointerGestures), nameof(Validate), "Finish");

            return result;
        } //!Validate()
        #endregion Validator Methods

        private ElementType[] _supportedElements =
        {
            ElementType.Annotation
        }; //!_supportedElements

        /// <summary>
        /// The subtype test uses array Contains, which compares strings with default ordinal
        /// equality, so "richmedia" in lower case would not match.
        /// </summary>
        private string[] _multimediaAnnotations = { "RichMedia", "FileAttachment" };

        public const string FileAttachment = "FileAttachment";

        public const string RichMedia = "RichMedia";
    } //!WCAG2_PointerGestures
}
