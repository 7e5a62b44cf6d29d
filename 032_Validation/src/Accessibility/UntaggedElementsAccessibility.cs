/*
 * Reports content and annotations that sit outside the tag structure. Validate fetches artifacts
 * with GetArtifacts and untagged annotations with GetUntaggedAnnotations, drops Popup annotations,
 * then reports the remaining artifacts in one of two ways: as one warning per child element, or as
 * a single count warning, chosen by GenerateDetailedUntaggedLog. Each annotation goes through the
 * IAnnotation overload of LogEntries, and the statuses merge so that FAILED outranks WARNING and
 * WARNING outranks PASSED. Initialize must run first, because it sets getMethod, the ID, the
 * messages, the default for the detailed-log property and the Section 508 profile.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class UntaggedElementsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties
        /// <summary>
        /// Custom Property of this Validator. This provides the setting to generate detailed untagged log.
        /// </summary>
        public bool GenerateDetailedUntaggedLog
        {
            // The value lives in the base class's property store under
            // GENERATE_DETAILED_UNTAGGED_LOG rather than in a field. Initialize sets it to false,
            // which makes Validate take the single count-warning path.
            get { return (bool)GetProperty("GENERATE_DETAILED_UNTAGGED_LOG"); }
            set { SetProperty("GENERATE_DETAILED_UNTAGGED_LOG", value); }
        }
         
         public override ValidatorType Type
         { get { return ValidatorType.SHARED;} }
        #endregion Properties


        #region Data Memebers
        /// <summary>
        /// ElementType.None means this validator claims every element type.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.None };
        #endregion Data Memebers

        #region Constructor
        public UntaggedElementsAccessibility():base()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "UntaggedElementsAccessibility", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "UntaggedElementsAccessibility", "Finish");
        }
        #endregion Constructor


        #region Methods
        /// <summary>
        /// Method to initialize this validator. This provides instructions of how this validator must be setup 
        /// to comply with the change log of the PDF
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_18";
            getMethod = ValidationUtilities.GetArtifacts;
            PassedMessage = Validation.Properties.Resources.UNTAGGED_PAGE_CONTENT_PASSED;
            // Left empty because Validate never emits a not-applicable entry. When there is
            // nothing to report it records a pass instead.
            NotApplicableMessage = "";
            // Written through the property store, so the value exists before Validate reads it
            // with a cast.
            GenerateDetailedUntaggedLog = false;
            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.Resources.S508,
                CheckpointName = Validation.Properties.Resources.S508_D,
                TestName = Validation.Properties.Resources.S508_D_UNTAGGED_CONTENT,
                Description = Validation.Properties.Resources.S508_D_UNTAGGED_CONTENT_DESC
            };
            _standardProfiles.Add(Standards.S508, profile);
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Returns the field's array itself rather than a copy, so a caller that changes an element
        /// changes what this validator reports.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Walks the artifact's child elements and adds one warning per child, with the child's
        /// element type name formatted into the message and index 01-005. It returns WARNING even
        /// when the artifact has no children and nothing was added.
        /// </summary>
        public ValidationResult LogEntries(IArtifact artifact, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "LogEntries", "Begin");
            ValidationResult _overAllStatus = ValidationResult.WARNING;
            foreach (IModelElement element in artifact)
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreateWarningEntry(sID, String.Format(Validation.Properties.Resources.WARNING_UNTAGGED_PAGE_CONTENT, element.GetElementType().ToString()), element,"01-005");
                resList.Add(resutlObj);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "LogEntries", "Finish");
            return _overAllStatus;
        }

        /// <summary>
        /// Sorts an annotation into one of three cases, tested in this order: hidden or optional
        /// gives a warning; otherwise lying outside the printable area gives a warning; otherwise
        /// it is visible and untagged and gives a failure. Because of the order, a hidden
        /// annotation that is also outside the printable area gets the hidden-annotation warning.
        /// Every branch sets WARNING or FAILED, so this overload never returns PASSED.
        /// </summary>
        public ValidationResult LogEntries(IAnnotation annotation, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "LogEntries", "Begin");
            ValidationResult _overAllStatus = ValidationResult.PASSED;
            bool hiddenAnnotation = annotation.IsHidden();
            if(annotation.IsHidden() || annotation.IsOptional())
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreateWarningEntry(sID, Validation.Properties.Resources.WARNING_UNTAGGED_HIDDEN_ANNOTATION, annotation);
                resList.Add(resutlObj);
                if (_overAllStatus != ValidationResult.FAILED)
                    _overAllStatus = ValidationResult.WARNING;
            }
            else if (!ValidationUtilities.isWithinPrintableArea(annotation))
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreateWarningEntry(sID, Resources.WARNING_UNTAGGED_ANNOTATION_OUTSIDE_CROP, annotation);
                resList.Add(resutlObj);
                if(_overAllStatus !=ValidationResult.FAILED)
                    _overAllStatus = ValidationResult.WARNING;
            }
            else
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreateFailedEntry(sID, Resources.FAILED_UNTAGGED_VISIBLE_ANNOTATION, annotation);
                string annotType = annotation.GetSubtype();
                // Tags the failed entry with a category constant chosen by subtype: "Link" and
                // "Widget" get their own constants. Any other subtype, including a null one, falls
                // to the default case.
                switch (annotType)
                {
                    case "Link":
                        resutlObj.FixObjectId = FixObjectIds.LINK_ANNOTATION_UNTAGGED;
                        break;
                    case "Widget":
                        resutlObj.FixObjectId = FixObjectIds.FORM_ANNOTATION_UNTAGGED;
                        break;
                    default:
                        resutlObj.FixObjectId = FixObjectIds.OTHER_ANNOTATION_UNTAGGED;
                        break;
                }
                resList.Add(resutlObj);
                _overAllStatus = ValidationResult.FAILED;
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "LogEntries", "Finish");
            return _overAllStatus;
        }

        /// <summary>
        /// Method that validates the given PDF model against this validator instructions that are set in the Initialize method.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="resList"></param>
        /// <returns></returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Begin");
            ValidationResult _overAllStatus = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // Artifacts come from the delegate set in Initialize, while annotations come from a
            // separate fetch, so the two lists are checked independently.
            List<IModelElement> artifacts = getMethod(model);
            List<IModelElement> annotations = ValidationUtilities.GetUntaggedAnnotations(model);
            //Ignore popup annotations
            annotations = annotations.Where(s => ((s as IAnnotation).GetSubtype() != "Popup")).ToList();
            // When both lists are null or empty, one passed entry is added and the method returns
            // before any artifact or annotation work.
            if ((artifacts == null || artifacts.Count ==0) && (annotations == null || annotations.Count == 0)) // no artifacts
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resutlObj);
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            // Keeps the artifacts for which neither IsActualArtifact nor IsOptional is true, and
            // treats these as untagged content. The query is deferred, so every enumeration or
            // Count() runs the filter again over the list.
            var actualArtifacts = artifacts.Cast<IArtifact>()
                                          .Where(artifact => !(artifact.IsActualArtifact() || artifact.IsOptional()))
                                          .Select(artifact => artifact as IModelElement);

            // On the detailed path, each kept artifact's LogEntries returns WARNING, so the status
            // becomes WARNING if at least one artifact is kept and stays PASSED if none is. On the
            // summary path, for example, 3 kept artifacts give one warning whose message is
            // formatted with 3.
            if (GenerateDetailedUntaggedLog)
            {
                foreach (IArtifact artifact in actualArtifacts)
                {
                        _overAllStatus = LogEntries(artifact, ref resList);
                }
            }
            else if (actualArtifacts.Count() > 0)
            {
                ValidationResultObject resultObj = ValidationUtilities.CreateWarningEntry(sID, String.Format(Validation.Properties.Resources.ARTIFACTS_FOR_UNTAGGED_ELEMENTS, actualArtifacts.Count()));
                resList.Add(resultObj);
                _overAllStatus = ValidationResult.WARNING;
            }
            // Merges each annotation's status into the total. Once FAILED is reached it stays;
            // otherwise a FAILED or WARNING result replaces the current value. For example, a
            // total of WARNING from artifacts followed by annotation results FAILED and then
            // WARNING ends as FAILED.
            foreach (IAnnotation annotation in annotations)
            {
                ValidationResult _statusVal = LogEntries(annotation, ref resList);
                if (_overAllStatus != ValidationResult.FAILED)
                {
                    if (_statusVal == ValidationResult.FAILED)
                        _overAllStatus = ValidationResult.FAILED;
                    else if (_statusVal == ValidationResult.WARNING)
                        _overAllStatus = ValidationResult.WARNING;
                }

            }
            // Every annotation yields a warning or a failure, so this passed entry appears only
            // when no artifact passed the filter and no annotation survived the Popup filter.
            if (_overAllStatus == ValidationResult.PASSED)
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resutlObj);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
            return _overAllStatus;
        }
        #endregion Methods

    }
}
