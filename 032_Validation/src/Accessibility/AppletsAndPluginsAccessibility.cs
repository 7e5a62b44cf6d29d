/*
 * Flags multimedia annotations, JavaScript actions and launch actions found in a document under a
 * Section 508 checkpoint, using a configurable result kind instead of judging each item.
 * TreatFoundElementsAs, stored in the property bag and defaulted to USER_VERIFICATION in
 * Initialize, decides the kind of entry each found item produces, and both per-item Validate
 * overloads return it. The model-level Validate short-circuits when that setting is NOT_APPLICABLE
 * or PASSED. Otherwise it walks annotations, then JavaScript actions, then launch actions, and
 * sends each to a per-item overload that appends its entry; it then merges the returned results.
 * With nothing found, the run reports NOT_APPLICABLE.
 */
using System.Linq;
using CyviDor;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class AppletsAndPluginsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public const string Movie = "Movie";
        public const string Screen = "Screen";
        public const string FileAttachment = "FileAttachment";
        public const string Sound = "Sound";
        public const string RichMedia = "RichMedia";
        /// <summary>
        /// Reads and writes the property bag under the key TREAT_APPLETS_AND_PLUGINS_AS; Initialize
        /// sets USER_VERIFICATION there on the first run.
        /// </summary>
        public ValidationResult TreatFoundElementsAs
        {
            get { return (ValidationResult)GetProperty("TREAT_APPLETS_AND_PLUGINS_AS"); }
            set { SetProperty("TREAT_APPLETS_AND_PLUGINS_AS", value); }
        }

        private ElementType[] _supportedElements = new ElementType[] { ElementType.Annotation };
        /// <summary>
        /// These are the annotation subtypes the model-level Validate reports; matching is by exact
        /// string through Contains.
        /// </summary>
        private string[] _multimediaAnnotations = new string[] {Movie, Screen, FileAttachment, RichMedia, Sound};
        public AppletsAndPluginsAccessibility()
        {
            // Starting uninitialized makes the first Initialize call set the id, source, messages,
            // default treatment and profile.
            Initialized = false;
        }


        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",this.GetType().Name,"Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_30";

                getMethod = ValidationUtilities.GetAnnotations;

                PassedMessage = Resources.APPLETS_PLUGINS_PASSED_508;
                NotApplicableMessage = Resources.APPLETS_PLUGINS_NOT_APPLICABLE_508;

                // This is set only inside the guard, so a value configured after the first
                // Initialize is not reset by later calls.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;


                var warp = new StandardProfile()
                           {
                               StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                               StandardName = Resources.S508,
                               CheckpointName = Resources.S508_M,
                               TestName = Resources.S508_M_TEST,
                               Description = Resources.S508_M_TEST_DESC,
                           };

                _standardProfiles.Add(Standards.S508, warp);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Overload for actions, called from the model-level Validate. It builds the message from
        /// the action's type and trigger and reports against the action's owner.
        /// </summary>
        protected ValidationResult Validate(IAction action, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Begin");

            ValidationResultObject resultObj = null;
            var msg = string.Format(Resources.APPLETS_PLUGINS_ACTION_MSG, action.GetActionType(), action.GetTrigger());

            // Only FAILED, USER_VERIFICATION and WARNING produce an entry. Any other setting
            // leaves resultObj null and adds nothing, but that setting is still returned.
            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED:
                    {
                        resultObj = ValidationUtilities.CreateFailedEntry(sID, msg, action.GetOwner());
                    } break;
                case ValidationResult.USER_VERIFICATION:
                    {
                        resultObj = ValidationUtilities.CreateUserVerifyEntry(sID, msg, action.GetOwner());
                    } break;
                case ValidationResult.WARNING:
                    {
                        resultObj = ValidationUtilities.CreateWarningEntry(sID, msg, action.GetOwner());
                    } break;
            }

            if (resultObj != null)
            {
                // The comment carries the detail a reviewer needs: the launched file specification
                // for launch actions, or the script text for JavaScript actions. Other action
                // types get no comment.
                if (action is ILaunchAction)
                    resultObj.Comment = ((ILaunchAction)action).GetFileSpecification();
                else if(action is IJavaScriptAction)
                    resultObj.Comment = ((IJavaScriptAction)action).GetJavaScript();

                resList.Add(resultObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
            return TreatFoundElementsAs;
        }

        /// <summary>
        /// Overload for a single annotation: it uses the same mapping from TreatFoundElementsAs to
        /// entry kind as the action overload, with the annotation subtype in the message.
        /// </summary>
        public override ValidationResult Validate(IModelElement element, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Begin");

            var annot = element as IAnnotation;
            ValidationResultObject resultObj = null;
            var msg = string.Format(Resources.APPLETS_PLUGINS_MSG, annot.GetSubtype());

            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED: 
                    {
                        resultObj = ValidationUtilities.CreateFailedEntry(sID, msg, element);
                    } break;
                case ValidationResult.USER_VERIFICATION: 
                    {
                        resultObj = ValidationUtilities.CreateUserVerifyEntry(sID, msg, element);
                    } break;
                case ValidationResult.WARNING: 
                    {
                        resultObj = ValidationUtilities.CreateWarningEntry(sID, msg, element);
                    } break;
            }

            if(resultObj != null)
            {
                resList.Add(resultObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
            return TreatFoundElementsAs;
        }

        public override ValidationResult Validate(IModel model, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Begin");

            // This stays NOT_APPLICABLE unless some item is found and reported, which is how a
            // document without such items ends as not applicable.
            var ret = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // With the treatment set to NOT_APPLICABLE or PASSED, the document is not inspected at
            // all; one summary entry is written and returned.
            if (TreatFoundElementsAs == ValidationResult.NOT_APPLICABLE)
            {
                var resultObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObj);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            if (TreatFoundElementsAs == ValidationResult.PASSED)
            {
                var resultObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObj);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            //1. Annotations (Movie, Screen, FileAttachment, RichMedia, Sound)
            foreach (IModelElement element in getMethod(model).Cast<IAnnotation>().Where(annot => _multimediaAnnotations.Contains(annot.GetSubtype())).Select(annot => annot))
            {
                // Only annotations whose subtype is one of the five multimedia names get here; the
                // other annotations in the getMethod list are ignored.
                var validationResult = Validate(element, ref resList);

                // FAILED is sticky, while USER_VERIFICATION or WARNING only replace a result that
                // has not failed. Since each call returns the same TreatFoundElementsAs, ret in
                // practice becomes that value once any item is found.
                if (validationResult == ValidationResult.FAILED)
                {
                    ret = ValidationResult.FAILED;
                }
                else if (validationResult == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.USER_VERIFICATION;
                }
                else if (validationResult == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }
            }

            //2. JavaScript
            var javascriptActions = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            // A null or empty list skips this step; each JavaScript action is reported through the
            // action overload and merged the same way.
            if (javascriptActions != null && javascriptActions.Count > 0)
            {
                foreach (IAction action in javascriptActions)
                {
                    var validationResult = Validate(action, ref resList);

                    if (validationResult == ValidationResult.FAILED)
                    {
                        ret = ValidationResult.FAILED;
                    }
                    else if (validationResult == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.USER_VERIFICATION;
                    }
                    else if (validationResult == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.WARNING;
                    }
                }
            }

            //3. Launch
            var launchActions = ValidationUtilities.GetLaunchActions(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            // Launch actions follow the same path, and their entries carry the file specification
            // as the comment.
            if (launchActions != null && launchActions.Count > 0)
            {
                foreach (IAction action in launchActions)
                {
                    var validationResult = Validate(action, ref resList);

                    if (validationResult == ValidationResult.FAILED)
                    {
                        ret = ValidationResult.FAILED;
                    }
                    else if (validationResult == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.USER_VERIFICATION;
                    }
                    else if (validationResult == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.WARNING;
                    }
                }
            }

            if(ret == ValidationResult.PASSED)
            {
                var resultObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObj);
            }
            else if (ret == ValidationResult.NOT_APPLICABLE)
            {
                // This is reached when no annotation or action was found, or when the treatment
                // kind produced no entries. Example: with treatment WARNING, a document with two
                // Movie annotations and one JavaScript action gives three warning entries and
                // returns WARNING. A document with none of these gives one not-applicable entry.
                var resultObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
            return ret;
        }
    }
}
