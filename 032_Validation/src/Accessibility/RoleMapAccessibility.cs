/*
 * Checks a document's role map under a PDF/UA 1 profile. Each tag without a standard mapping is
 * reported either as part of a circular role map chain or as undefined, and each role map entry
 * whose custom name is itself a standard tag type is reported as a redefinition. Initialize sets
 * the check ID, the tag-gathering delegate getMethod and the profile. Validate(IModel) calls that
 * delegate, so Initialize must run first. It then runs Validate(ITag) for each unmapped tag and
 * ValidateStandardTypesNotRemapped, appends their entries to the shared resList, and folds their
 * results into one.
 */
using CyviDor.Model;
using LL = LoggerLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class RoleMapAccessibility : AccessibilityValidatorImpl
    {

        #region Constructors

        // ==========================================================
        public RoleMapAccessibility()
        {
            // ASPLN 83
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "RoleMapAccessibility", "Begin");
            // Initialize reads this flag, so its setup runs only once per instance however often
            // Initialize is called.
            Initialized = false;
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "RoleMapAccessibility", "Finish");
        }


        #endregion Constructors

        #region Public Methods

        // ==========================================================
        public override bool Initialize()
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Initialize", "Begin");
            // ASPLN 83
            if (Initialized)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Initialize", "Finish");
                return true;
            }
            // The flag is set before the setup so that a second call returns early and does not
            // add the PDF/UA 1 profile to _standardProfiles again.
            Initialized = true;

            // This isn't really a matterhorn test...this is a PDF/UA 1 requirement...but there is no MH check. 
            _id = "ACCESS_5";

            // This class assigns the delegate only here, so Initialize must run before
            // Validate(IModel) calls getMethod(model).
            getMethod = ValidationUtilities.GetUnmappedTags;

            PassedMessage = Resources.ROLEMAPS_PASSED;
            NotApplicableMessage = Resources.ROLEMAPS_NOT_APPLICABLE;

            StandardProfile pdfUA = new StandardProfile()
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.PDF_UA_1,
                CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                TestName = Resources.PDF_UA_7_1_ROLEMAPS_VALID,
                Description = Resources.PDF_UA_7_1_ROLEMAPS_VALID_DESC
            };

            _standardProfiles.Add(Standards.PDF_UA_1, pdfUA);

            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Initialize", "Finish");
            return true;
        }

        // ==========================================================
        #endregion Public Methods

        #region Protected Methods

        protected CyviDor.Model.ElementType[] _supportedElements = new CyviDor.Model.ElementType[] { ElementType.Doc };
        // ==========================================================
        public CyviDor.Model.ElementType[] GetElementSpecificName()
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "GetElementSpecificName", "Begin");
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "GetElementSpecificName", "Finish");
            // Returns the field itself, which lists only ElementType.Doc.
            return _supportedElements;
        }

        // ==========================================================
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Begin");
            // ret is never changed below, so every call returns FAILED. Each call also appends
            // exactly one entry to resList, either the circular failure or the undefined failure.
            ValidationResult ret = ValidationResult.FAILED;
            IRoleMap roleMap = tag.GetModel().GetDoc().GetRoleMap();
            string tagTypeName = tag.GetTagTypeName();
            Hashtable nodesVisted = new Hashtable();
            bool tagFoundInRoleMap = false;
            // RecurseThroughRoleMap receives the tag name, the role map and both ref values, and
            // fills them in. An empty return together with tagFoundInRoleMap set is treated as a
            // cycle; any other outcome goes to the undefined-mapping branch. With & both operands
            // are evaluated, and the call runs before the flag is read.
            if (tag.GetModel().RecurseThroughRoleMap(tagTypeName, roleMap, ref nodesVisted, ref tagFoundInRoleMap) == String.Empty &
                tagFoundInRoleMap)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(
                        sID,
                        string.Format(Resources.FAILED_CIRCULAR_ROLEMAP, tagTypeName), tag);

                // Keeps only the role map entries whose custom tag was recorded in nodesVisted.
                // These are the mappings reported as the cycle and are attached as AdditionalInfo.
                var roleMapCycles = from IEntry entry in roleMap
                                    where nodesVisted.ContainsKey(entry.GetCustomTag())
                                    select entry;
                List<IEntry> roleMapEntries = roleMapCycles.ToList();
                resObj.AdditionalInfo = roleMapEntries;

                string info = string.Empty;
                // Builds the Comment as a readable chain. For example, entries A mapped to B and B
                // mapped to A give "A->B, B->A, ", with a separator left after the last pair.
                foreach (IEntry entry in roleMapEntries)
                {
                    string tmp_info = entry.GetCustomTag() + "->" + entry.GetMappedTo() + ", ";
                    info += tmp_info;
                }
                resObj.Comment = info;

                // The circular case sets its index on the object here, while the undefined case
                // passes its index to CreateFailedEntry.
                resObj.MatterhornIndex = "02-003";
                resObj.FixObjectId = FixObjectIds.CIRCULAR_ROLEMAP;
                resList.Add(resObj);
            }
            else
            {
                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(
                        sID,
                        string.Format(Resources.FAILED_ROLEMAPS_UNDEFINED, tag.GetTagTypeName()),
                        tag,
                        "02-001");
                // Here AdditionalInfo holds only the tag name, not a list of entries as in the
                // circular branch, so readers of AdditionalInfo must check its type.
                resObj.AdditionalInfo = tag.GetTagTypeName();
                resObj.FixObjectId = FixObjectIds.ROLEMAP_MISSING;
                resList.Add(resObj);
            }
            
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Finish");
            return ret;
        }

        // ==========================================================
        protected ValidationResult ValidateStandardTypesNotRemapped(IModel model, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "ValidateStandardTypesNotRemapped", "Begin");
            ValidationResult ret = ValidationResult.PASSED;
            // Selects role map entries whose custom name resolves to an ElementType that
            // IsStandardTagType accepts. The query is lazy, so it is evaluated once for the count
            // and again by the loop.
            var roleMap = from IEntry entry in model.GetDoc().GetRoleMap()
                          where ValidationUtilities.IsStandardTagType(CyviDor.Model.ModelUtil.GetElementType(entry.GetCustomTag()))
                          select entry;

            if (roleMap.ToList<IEntry>().Count != 0)
            {
                ret = ValidationResult.FAILED;
                // Adds one failed entry per offending role map entry, reporting the entry itself
                // rather than a tag.
                foreach (IEntry entry in roleMap)
                {
                    ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(
                        sID,
                        string.Format(Resources.FAILED_ROLEMAPS_REFEDINED, entry.GetCustomTag()),
                        entry, "02-004");
                    resObj.FixObjectId = FixObjectIds.STANDARD_TAG_ROLEMAPPED;
                    resList.Add(resObj);
                }
            }

            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "ValidateStandardTypesNotRemapped", "Finish");
            return ret;
        }

        // ==========================================================
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Begin");
            // ret starts at PASSED and only gets worse. FAILED is kept once set, while
            // USER_VERIFICATION and WARNING overwrite each other, so the later of the two wins.
            ValidationResult ret = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds nothing to resList.
            if (!Enabled)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> unmappedTags = getMethod(model);
            IRoleMap roleMap = model.GetDoc().GetRoleMap();

            if (unmappedTags != null && unmappedTags.Count > 0)
            {
                foreach (IModelElement tag in unmappedTags)
                {
                    // Each element is cast to ITag, and an element of another type throws
                    // InvalidCastException. Because Validate(ITag) always returns FAILED, any
                    // unmapped tag makes the overall result FAILED.
                    ValidationResult result = Validate((ITag)tag, ref resList);
                    if (result == ValidationResult.FAILED)
                    {
                        ret = ValidationResult.FAILED;
                    }
                    else if (result == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.USER_VERIFICATION;
                    }
                    else if (result == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                    {
                        ret = ValidationResult.WARNING;
                    }
                }
            }
            else if (roleMap == null || !roleMap.HasChildren())
            {
                // With no unmapped tags and a missing or childless role map there is nothing to
                // check. One not-applicable entry is added, and the redefinition check below is
                // skipped.
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObj);
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Runs both after unmapped tags were checked and when there were none but the role map
            // has children, so redefined standard types are reported in either case.
            if (ValidateStandardTypesNotRemapped(model, ref resList) == ValidationResult.FAILED)
            {
                ret = ValidationResult.FAILED;
            }

            if (ret == ValidationResult.PASSED)
            {
                // The pass entry is added only when neither step reported a problem.
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }


            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapAccessibility", "Validate", "Finish");
            return ret;
        }

        // ==========================================================
        #endregion Public Methods
    }
}
