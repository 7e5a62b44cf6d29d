/*
 * Checks multimedia annotations, those whose subtype is "Movie" or "3D", for alternative text
 * under the OBNERIA 2021 standard. Initialize sets the check's id, the method that gathers
 * annotations, its messages and one standard profile. Validate then pulls annotations from the
 * model and keeps only the multimedia ones. For each of these it adds a user-verification entry
 * when the annotation has Contents or its parent tag has Alt text, and a failed entry when it has
 * neither. All entries go into the caller's list, and one combined result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyviDor.Model;

namespace Validation.Accessibility.OBNERIA2021
{
    /// <summary>
    /// Implements both the accessibility base class and the validator interface, and
    /// GetElementSpecificName limits it to Annotation elements.
    /// </summary>
    class OBNERIA21_AnimatedContentAlternativeText : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public const string Movie = "Movie";
        public const string Gif = "3D";

        /// <summary>
        /// GetElementSpecificName returns this array itself, not a copy, so a caller that writes
        /// into it changes what later calls return.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Annotation };
        /// <summary>
        /// Subtypes are matched by exact, case-sensitive string comparison, so a subtype spelled
        /// "movie" is not treated as multimedia.
        /// </summary>
        private string[] _multimediaAnnotations = { "Movie", "3D"};

        public OBNERIA21_AnimatedContentAlternativeText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText",
            "WidgetAnnotationsTooltipOrAlt", "Begin");

            // Initialize tests this flag, so a new instance registers its profile on its first
            // Initialize call.
            Initialized = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText",
                 "WidgetAnnotationsTooltipOrAlt", "Finish");
        }

        #region IAccessibilityValidator
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Initialize", "Begin");

            // The guard keeps a second call from adding Standards.OBNERIA_2021 to _standardProfiles
            // again, which would throw if that collection is a Dictionary.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_343";
                // Validate reads getMethod, PassedMessage and NotApplicableMessage, which are set
                // here, so Initialize has to run before Validate.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");

                StandardProfile standardProfile = new StandardProfile();

                standardProfile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021;
                standardProfile.CheckpointName = Properties.Resources.S508_N;
                standardProfile.TestName = Properties.Resources.S508_N_TOOLTIP;
                standardProfile.Description = Properties.Resources.S508_N_TOOLTIP_DESC;

                // One profile is registered, so this check reports only under OBNERIA 2021.
                _standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Initialize", "Finish");

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText",
                "GetElementSpecificName", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText",
                "GetElementSpecificName", "Finish");

            return _supportedElements;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText",
                "Validate", "Begin");

            ValidationResult result = ValidationResult.PASSED;

            //Adobe Appendix A.3.2.3 Animated Content: Move the alternate text from the annotation dictionary to the structure element
            /******************
             * 1) Not applicable if the document has no multimedia annotations.
             * 2) When annoation element has non-empty Contents entry, flag "user verfication" because Adobe says that it override tag's Alt text
             * 3) When annotation element does not have Contents entry, flag fail or user verification based on the existance of Alt text;
             *    When Alt text does not exitst, flag failure
             *    When Alt text does exist, flag user verficiation because it is difficult to automatically determine if Alt text is descriptive.
             * *****************/

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Validate", "Finish");
                // A disabled check adds nothing to resList, and only the SKIPPED return reports
                // it.
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> collection = getMethod(model);
            List<IModelElement> annotCollection;

            // A null or empty annotation list ends the same way as a list with no multimedia
            // annotations: one not-applicable entry and NOT_APPLICABLE.
            if (collection == null || collection.Count == 0)
            {
                ValidationResultObject naEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);

                resList.Add(naEntry);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Cast throws InvalidCastException when ToList reaches an element that is not an
            // IAnnotation, so getMethod must return annotations only.
            annotCollection = collection.Cast<IAnnotation>()
                .Where(annot => _multimediaAnnotations.Contains(annot.GetSubtype())).Select(annot => (IModelElement)annot).ToList();

            if (annotCollection.Count == 0)
            {
                ValidationResultObject naEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);

                resList.Add(naEntry);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // FAILED wins over USER_VERIFICATION regardless of order. With annotation A (Contents
            // "clip") and then B (no Contents, no Alt), A sets USER_VERIFICATION and B sets
            // FAILED. In the reverse order B's FAILED is kept, because the user-verification
            // branches only overwrite a result that is not FAILED.
            foreach (IAnnotation annotElement in annotCollection)
            {

                // IsNullOrWhiteSpace means Contents made only of spaces counts as absent, and the
                // annotation falls through to the parent's Alt text check.
                if (!string.IsNullOrWhiteSpace(annotElement.GetContents()))
                {
                    // This entry points at the annotation and shows its Contents in the formatted
                    // message.
                    ValidationResultObject userVerifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID,
                        string.Format(Properties.Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "a Contents",
                         annotElement.GetContents()),
                        annotElement);

                    //3 types of result: PASS, FAILURE, USER VERIFICATION
                    if (result != ValidationResult.FAILED)
                        result = ValidationResult.USER_VERIFICATION;
                        

                    resList.Add(userVerifyEntry);
                }
                else
                {
                    // Only the direct parent is examined, and a parent that is not an ITag is
                    // handled like a tag with no Alt text.
                    ITag parentTag = annotElement.GetParent() as ITag;

                    if (parentTag == null || string.IsNullOrWhiteSpace(parentTag.GetAltText()))
                    {
                        ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, 
                            Properties.Resources.FAILED_ANNOTATION_PARENT_NO_ALT, 
                            annotElement);
                        // Tags the failure with the NON_HIDDEN_ANNOTATIONS fix id, while the
                        // user-verification entries in this method get no fix id.
                        entry.FixObjectId = FixObjectIds.NON_HIDDEN_ANNOTATIONS;
                        resList.Add(entry);

                        result = ValidationResult.FAILED;
                    }
                    else if (parentTag != null)
                    {
                        // Unlike the Contents case, this entry points at the parent tag, and its
                        // message shows the tag's Alt text.
                        ValidationResultObject userVerifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID, 
                            string.Format(Properties.Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "an Alt text", 
                            parentTag.GetAltText()),
                            parentTag);

                        //3 types of result: PASS, FAILURE, USER VERIFICATION
                        if (result != ValidationResult.FAILED)
                            result = ValidationResult.USER_VERIFICATION;

                        resList.Add(userVerifyEntry);
                    }
                }
            }

            if (result == ValidationResult.PASSED)
            {
                // A passed entry is added only when no annotation moved the result off PASSED.
                ValidationResultObject okEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);

                resList.Add(okEntry);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AnimatedContentAlternativeText", "Validate", "Finish");

            // Entries pile up in the caller's resList, one for each multimedia annotation, while
            // the return value is the single combined outcome.
            return result;
        }
        #endregion
    }
}
