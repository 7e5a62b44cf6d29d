/*
 * Gathers untagged content from a model and folds it into one result for an OBNERIA 2021
 * checkpoint. Validate fetches artifacts through getMethod and untagged annotations through
 * ValidationUtilities, drops Popup annotations, and passes at once when both lists are empty.
 * Artifacts that are neither actual artifacts nor optional are reported either with one warning
 * each or with a single counted warning, depending on GenerateDetailedUntaggedLog. Each annotation
 * goes through LogEntries, which chooses a warning or a failure. Initialize sets getMethod and the
 * detailed-log flag that Validate reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA 2021 untagged-content check. It combines untagged artifacts and untagged annotations
    /// into one result. Result severity ranks FAILED above WARNING above PASSED.
    /// </summary>
    class OBNERIA21_VitalContent : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {
        /// <summary>
        /// Backed by the base property store under a string key rather than by a field, so each
        /// access goes through GetProperty or SetProperty. Initialize sets it to false.
        /// </summary>
        public bool GenerateDetailedUntaggedLog{
            get { return (bool)GetProperty("GENERATE_DETAILED_UNTAGGED_LOG"); }
            set { SetProperty("GENERATE_DETAILED_UNTAGGED_LOG", value); }
        }
        /// <summary>
        /// The element types reported through GetElementSpecificName. Only Artifact is listed,
        /// although Validate also checks annotations.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Artifact };

        public OBNERIA21_VitalContent()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "UntaggedElementsAccessibility", "Begin");
            // Leaves Initialized false so that the first Initialize call does the setup.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "UntaggedElementsAccessibility", "Finish");
        }
        override public bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Initialize", "Begin");
            // Repeat calls only log and return, so the OBNERIA_2021 profile key is never added twice.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_344";
            getMethod = ValidationUtilities.GetArtifacts;
            PassedMessage = Resources.UNTAGGED_PAGE_CONTENT_PASSED;
            NotApplicableMessage = "";
            GenerateDetailedUntaggedLog = false;
            // The checkpoint, test and description text come from the S508_D resources, but the
            // profile is filed under the OBNERIA_2021 standard key.
            StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.S508_D, TestName = Resources.S508_D_UNTAGGED_CONTENT, Description = Resources.S508_D_UNTAGGED_CONTENT_DESC };
            this._standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Initialize", "Finish");
            return true;
        }
        public CyviDor.Model.ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Adds one warning for each element contained in the artifact, naming the element's type,
        /// with the code "01-005". It returns WARNING even when the artifact holds no elements and
        /// nothing is added.
        /// </summary>
        public ValidationResult LogEntries(IArtifact artifact, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "LogEntries", "Begin");
            ValidationResult ret = ValidationResult.WARNING;

            foreach (IModelElement me in artifact)
            {
                ValidationResultObject vrObj = ValidationUtilities.CreateWarningEntry(sID, String.Format(Resources.WARNING_UNTAGGED_PAGE_CONTENT, me.GetElementType().ToString()), me, "01-005");
                resList.Add(vrObj);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "LogEntries", "Finish");
            return ret;
        }

        /// <summary>
        /// Classifies one untagged annotation and adds exactly one entry for it. A hidden or
        /// optional annotation gets a warning. A visible annotation outside the printable area also
        /// gets a warning. A visible annotation inside the area fails and gets a fix id chosen by
        /// its subtype.
        /// </summary>
        public ValidationResult LogEntries(IAnnotation annotation, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "LogEntries", "Begin");
            ValidationResult ret = ValidationResult.PASSED;

            // If we're here, the annotation is not tagged... which is OK if it's OPTIONAL or hidden somehow or outside the printable area.
            if (annotation.IsHidden() || annotation.IsOptional())
            {
                ValidationResultObject resVal = ValidationUtilities.CreateWarningEntry(sID, Resources.WARNING_UNTAGGED_HIDDEN_ANNOTATION, annotation);
                resList.Add(resVal);
                if (ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }
            }
            else if (!ValidationUtilities.isWithinPrintableArea(annotation))
            {
                // Reached only for annotations that are neither hidden nor optional. Because the
                // hidden check comes first, a hidden annotation outside the crop gets the hidden
                // warning, not this one.
                ValidationResultObject resVal = ValidationUtilities.CreateWarningEntry(sID, Resources.WARNING_UNTAGGED_ANNOTATION_OUTSIDE_CROP, annotation);
                resList.Add(resVal);
                if (ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }
            }
            else
            {
                ValidationResultObject resVal = ValidationUtilities.CreateFailedEntry(sID, Resources.FAILED_UNTAGGED_VISIBLE_ANNOTATION, annotation);
                // The subtype picks the fix object: Link and Widget each get their own id, and any
                // other subtype, including null, gets the generic one.
                string subType = annotation.GetSubtype();
                if (subType == "Link")
                {
                    resVal.FixObjectId = FixObjectIds.LINK_ANNOTATION_UNTAGGED;
                }
                else if (subType == "Widget")
                {
                    resVal.FixObjectId = FixObjectIds.FORM_ANNOTATION_UNTAGGED;
                }
                else
                {
                    resVal.FixObjectId = FixObjectIds.OTHER_ANNOTATION_UNTAGGED;
                }
                resList.Add(resVal);
                // A visible untagged annotation inside the printable area always makes this call
                // return FAILED.
                ret = ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "LogEntries", "Finish");
            return ret;
        }

        override public ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Validate", "Begin");
            ValidationResult ret = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // Artifacts come from the getter set in Initialize, and annotations come from a
            // separate helper.
            List<IModelElement> Untagged_Artifacts = getMethod(model);
            List<IModelElement> Untagged_Annotations = ValidationUtilities.GetUntaggedAnnotations(model);
            // We don't want to include popup annotations as untagged - they don't convert well to HTML UNLESS the ReferenceXObject has been set for them, so we can't warn.
            Untagged_Annotations = (from s in Untagged_Annotations where (((IAnnotation)s).GetSubtype() != "Popup") select s).ToList();
            // Checked after the Popup filter, so removed popups no longer count. For example, zero
            // artifacts and two Popup annotations give PASSED with one passed entry.
            if ((Untagged_Artifacts == null || Untagged_Artifacts.Count == 0) && (Untagged_Annotations == null || Untagged_Annotations.Count == 0))
            {
                ValidationResultObject svEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(svEntry);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // This is a deferred LINQ query that keeps artifacts that are neither actual artifacts
            // nor optional. It is re-evaluated on every enumeration, so each Count call below runs
            // it again.
            IEnumerable<IModelElement> untagged_content = from artifact in Untagged_Artifacts.Cast<IArtifact>()
                                                          where (
                                                             (artifact).IsActualArtifact() == false &&
                                                             (artifact).IsOptional() == false)
                                                          select (IModelElement)artifact;
            // In detailed mode, each remaining artifact's LogEntries result overwrites ret. So ret
            // becomes WARNING if at least one artifact is left and stays PASSED otherwise.
            if (GenerateDetailedUntaggedLog)
            {
                // may be a very long log file
                foreach (IArtifact artifact in untagged_content)
                {
                    ret = LogEntries(artifact, ref resList);
                }
            }
            else if (untagged_content.Count<IModelElement>() > 0)
            {
                // In summary mode, one warning carries the count and no element. For example, 7
                // remaining artifacts give a single entry formatted with 7.
                ValidationResultObject resVal = ValidationUtilities.CreateWarningEntry(sID, String.Format(Resources.ARTIFACTS_FOR_UNTAGGED_ELEMENTS, untagged_content.Count<IModelElement>()), null);
                resList.Add(resVal);
                ret = ValidationResult.WARNING;
            }

            // Merge rule: once ret is FAILED it stays FAILED; otherwise a FAILED or WARNING from
            // an annotation replaces it. For example, annotation results WARNING, FAILED, WARNING
            // yield FAILED.
            foreach (IAnnotation annotation in Untagged_Annotations)
            {
                ValidationResult result = LogEntries(annotation, ref resList);
                if (ret != ValidationResult.FAILED)
                {
                    if (result == ValidationResult.FAILED)
                    {
                        ret = ValidationResult.FAILED;
                    }
                    else if (result == ValidationResult.WARNING)
                    {
                        ret = ValidationResult.WARNING;
                    }
                }
            }

            // A passed entry is added only when neither artifacts nor annotations produced
            // anything worse.
            if (ret == ValidationResult.PASSED)
            {
                ValidationResultObject svEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(svEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_VitalContent", "Validate", "Finish");
            return ret;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }
    }
}
