/*
 * Checks annotations returned by the validator's getMethod for an alternative description and
 * writes one entry per annotation into the caller's result list. Initialize must run first: it
 * sets the check id, the annotation source, the messages and the PDF/UA-1 profile, and the guard
 * on Initialized keeps later calls from redoing that. Validate reads each annotation's Contents.
 * When that is blank, it reads the alt text of the annotation's parent tag instead. It then folds
 * the per-annotation outcomes into one overall result, in which FAILED outranks USER_VERIFICATION.
 */
using CyviDor;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class AnnotationsAlternativeDescription : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",this.GetType().Name,"Initialize", "Begin");

            // Only the first call fills the fields and adds the profile; later calls just log and
            // return true.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_125";

                getMethod = ValidationUtilities.GetNonHiddenOtherAnnotations;

                PassedMessage = Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG;
                NotApplicableMessage = Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE;

                var warp = new StandardProfile()
                           {
                               StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                               StandardName = Resources.PDF_UA_1,
                               CheckpointName = ValidationUtilities.ResManager.GetString("PDF_UA_7_18_1_ANNOTATIONS"),
                               TestName = ValidationUtilities.ResManager.GetString("OTHER_ANNOTATIONS_ALT_DESCRIPTION"),
                               Description = ValidationUtilities.ResManager.GetString("OTHER_ANNOTATIONS_ALT_DESCRIPTION_DESC"),
                           };

                _standardProfiles.Add(Standards.PDF_UA_1, warp);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Begin");

            ValidationResult ret = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var annotationsTagList = getMethod(model);

            //No annotations found - return result as NOT_APPLICABLE.
            if (annotationsTagList == null || annotationsTagList.Count == 0)
            {
                var resultObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);

                resList.Add(resultObj);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            
            // Each annotation adds exactly one entry. Example: for annotations [one with Contents
            // "Logo", one with no Contents and no parent tag], the first sets ret to
            // USER_VERIFICATION and the second sets FAILED, so the method returns FAILED with two
            // entries.
            foreach (IAnnotation annot in annotationsTagList)
            {
                // Non-blank Contents counts as a description the user has to confirm, and its text
                // goes into the message so the reviewer sees the actual value.
                if (!string.IsNullOrWhiteSpace(annot.GetContents()))
                {
                    var resultObj = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "a Contents", annot.GetContents()), annot);

                    // FAILED stays sticky: a later annotation that needs verification must not
                    // downgrade an earlier failure.
                    if (ret != ValidationResult.FAILED)
                        ret = ValidationResult.USER_VERIFICATION;

                    resList.Add(resultObj);
                }
                else
                {
                    // Without Contents, the alt text of the parent structure element is the
                    // fallback; a parent that is not an ITag is treated like a missing one.
                    var parentTag = (annot.GetParent() as ITag);

                    if(parentTag == null || string.IsNullOrWhiteSpace(parentTag.GetAltText()))
                    {
                        var resultObj = ValidationUtilities.CreateFailedEntry(sID, Resources.FAILED_ANNOTATION_PARENT_NO_ALT, annot);
                        // The fix id is set only on failed entries.
                        resultObj.FixObjectId = FixObjectIds.NON_HIDDEN_ANNOTATIONS;
                        
                        resList.Add(resultObj);
                        ret = ValidationResult.FAILED;
                    }
                    else if(parentTag != null)
                    {
                        // This entry points at the parent tag rather than the annotation, because
                        // that tag carries the alt text being shown.
                        var resultObj = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_ALT_ACTUAL_VALUE, "an Alt text", parentTag.GetAltText()), parentTag);

                        if(ret != ValidationResult.FAILED)
                        ret = ValidationResult.USER_VERIFICATION;

                        resList.Add(resultObj);
                    }
                }
            }

            if (ret == ValidationResult.PASSED)
            {
                var resultObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObj);
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
            return ret;
        }
    }
}
