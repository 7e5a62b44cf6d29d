/*
 * Checks WCAG 2.2 pointer gestures by reporting each RichMedia or FileAttachment annotation, and
 * each JavaScript and launch action in the document, at the severity held in TreatFoundElementsAs.
 * Initialize sets that severity to USER_VERIFICATION. The model-level Validate returns early when
 * the setting is NOT_APPLICABLE or PASSED. Otherwise it sends annotations to the element-level
 * Validate and actions to the base class, and folds all their results into one value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_PointerGestures : WCAG2PointerGestures
    {
        #region Attributes

        private ElementType[] _supportedElements = new ElementType[] { ElementType.Annot };
        public const string FileAttachment = "FileAttachment";
        public const string RichMedia = "RichMedia";
        /// <summary>
        /// The annotation filter in Validate(IModel) matches these subtype names exactly, so an
        /// annotation whose GetSubtype returns anything else is ignored.
        /// </summary>
        private string[] _multimediaAnnotations = new string[] { RichMedia, FileAttachment };

        #endregion

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_307";

                // GetAnnotations supplies every annotation, so the filter in Validate(IModel) is
                // what narrows the list to the two multimedia subtypes.
                getMethod = ValidationUtilities.GetAnnotations;
                NotApplicableMessage = Properties.Resources.RICHMEDIA_FILEATTACHMENT_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.RICHMEDIA_FILEATTACHMENT_PASSED;
                // Sets the severity that both Validate methods read. Because of the guard, it is
                // assigned only on the first Initialize call.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Properties.Resources.WCAG_2_2_5_1_Pointer_Gestures,
                    Description = Properties.Resources.WCAG_2_2_5_1_Pointer_Gestures_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Initialize", "Finish");
            return true;
        }

        public WCAG22_PointerGestures()
        {
            // Initialized is false so that the validator can be initialized
            Initialized = false;
        }

        /// <summary>
        /// Method to report that a RichMedia or FileAttachment Annotation was found in the Model
        /// </summary>
        /// <param name="element">The RichMedia or FileAttachment Annotation found</param>
        /// <param name="resList">The Validation Result List</param>
        /// <returns>User Verify, Warning or Fail (based on the configuration)</returns>
        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Begin");
            IAnnotation annot = element as IAnnotation;

            ValidationResultObject validationResult = null;
            // The message is formatted with the annotation's subtype, for example RichMedia.
            string message = string.Format(Properties.Resources.RICHMEDUA_FILEATTACHMENT_MSG, annot.GetSubtype());
            // Only FAILED, USER_VERIFICATION and WARNING produce an entry. For any other setting
            // no entry is added, but the setting is still returned.
            switch (TreatFoundElementsAs)
            {
                case ValidationResult.FAILED:
                    validationResult = ValidationUtilities.CreateFailedEntry(sID, message, element);
                    break;
                case ValidationResult.USER_VERIFICATION:
                    validationResult = ValidationUtilities.CreateUserVerifyEntry(sID, message, element);
                    break;
                case ValidationResult.WARNING:
                    validationResult = ValidationUtilities.CreateWarningEntry(sID, message, element);
                    break;
            }

            // The null check covers the settings that the switch does not handle.
            if (validationResult != null)
            {
                resList.Add(validationResult);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Finish");
            return TreatFoundElementsAs;
        }

        /// <summary>
        /// Validates the RichMedia/FileAttachment annotations, JavaScript actions and launch actions of the model.
        /// </summary>
        /// <param name="model">model to be checked</param>
        /// <param name="resList">The Validation Result List</param>
        /// <returns>One of PASSED, FAILED, USER_VERIFICATION, WARNING, NOT_APPLICABLE, SKIPPED</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Begin");
            // Starts as NOT_APPLICABLE and changes only when a finding raises it, so a run that
            // finds nothing ends in the not-applicable branch at the bottom.
            ValidationResult valRes = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // These two settings end the check before any model query, each with exactly one
            // summary entry, so no annotation or action is examined.
            if (TreatFoundElementsAs == ValidationResult.NOT_APPLICABLE)
            {
                ValidationResultObject validationResult = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(validationResult);
                ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            if (TreatFoundElementsAs == ValidationResult.PASSED)
            {
                ValidationResultObject validationResult = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(validationResult);
                ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            //For each RichMedia/FileAttachment annotation
            foreach (IModelElement elem in getMethod(model).Cast<IAnnotation>().Where(annot => _multimediaAnnotations.Contains(annot.GetSubtype())).Select(annot => annot))
            {
                // Each matching annotation is reported through the element-level overload above,
                // so its severity comes from TreatFoundElementsAs.
                ValidationResult res = Validate(elem, ref resList);
                // All three loops share this merge rule: FAILED sticks once set, and
                // USER_VERIFICATION and WARNING replace each other unless FAILED is already set,
                // so the later one wins. For example, user-verify followed by warning leaves
                // WARNING. PASSED and NOT_APPLICABLE leave valRes unchanged.
                if (res == ValidationResult.FAILED)
                {
                    valRes = ValidationResult.FAILED;
                }
                else if (res == ValidationResult.USER_VERIFICATION && valRes != ValidationResult.FAILED)
                {
                    valRes = ValidationResult.USER_VERIFICATION;
                }
                else if (res == ValidationResult.WARNING && valRes != ValidationResult.FAILED)
                {
                    valRes = ValidationResult.WARNING;
                }
            }
            //find all JavaScripts in doc and validate each of them
            List<IAction> actions = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            // A null or empty JavaScript list adds nothing and leaves valRes as it is.
            if (actions != null && actions.Count > 0)
            {
                foreach (IAction action in actions)
                {
                    // Actions go to the base class's Validate overload for an action, not to the
                    // annotation overload in this class.
                    ValidationResult res = base.Validate(action, ref resList);
                    if (res == ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.FAILED;
                    }
                    else if (res == ValidationResult.USER_VERIFICATION && valRes != ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.USER_VERIFICATION;
                    }
                    else if (res == ValidationResult.WARNING && valRes != ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.WARNING;
                    }
                }
            }
            //find all LaunchActions in doc and validate each of them
            actions = ValidationUtilities.GetLaunchActions(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            if (actions != null && actions.Count > 0)
            {
                foreach (IAction action in actions)
                {
                    ValidationResult res = base.Validate(action, ref resList);
                    if (res == ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.FAILED;
                    }
                    else if (res == ValidationResult.USER_VERIFICATION && valRes != ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.USER_VERIFICATION;
                    }
                    else if (res == ValidationResult.WARNING && valRes != ValidationResult.FAILED)
                    {
                        valRes = ValidationResult.WARNING;
                    }
                }
            }

            if (valRes == ValidationResult.PASSED)
            {
                ValidationResultObject validationResult = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(validationResult);
            }
            else if (valRes == ValidationResult.NOT_APPLICABLE)
            {
                // Reached when nothing produced FAILED, USER_VERIFICATION or WARNING, including a
                // document with no matching annotations or actions at all.
                ValidationResultObject validationResult = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(validationResult);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PointerGestures", "Validate", "Finish");
            // Returns the merged value; the entries for individual findings are already in
            // resList.
            return valRes;
        }
    }
}
