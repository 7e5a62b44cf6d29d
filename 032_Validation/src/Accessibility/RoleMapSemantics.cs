/*
 * Checks under a PDF/UA 1 profile that role map entries map custom tags sensibly. Initialize,
 * which runs once per instance, sets getMethod to ValidationUtilities.GetRoleMaps and registers
 * the profile. Validate(IModel) fetches the entries through that delegate, passes each one to
 * Validate(IEntry), and combines the per-entry results. Validate(IEntry) fails a heading above
 * level 6 whose mapped-to tag resolves to a known element type, and fails circular mappings. It
 * asks for user verification when the document uses the custom tag, and otherwise passes without
 * adding an entry.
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
    internal class RoleMapSemantics : AccessibilityValidatorImpl
    {
        #region Constructors

        // ==========================================================
        public RoleMapSemantics()
        {
            // ASPLN 83
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "RoleMapSemantics", "Begin");
            Initialized = false;
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "RoleMapSemantics", "Finish");
        }

        protected CyviDor.Model.ElementType[] _supportedElements = new CyviDor.Model.ElementType[] { ElementType.Doc };
        #endregion Constructors

        #region Public Methods

        // ==========================================================
        public override bool Initialize()
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Initialize", "Begin");
            // ASPLN 83
            if (Initialized)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Initialize", "Finish");
                return true;
            }
            // The flag is set before the setup so that repeated calls return early and the profile
            // is registered only once.
            Initialized = true;

            _id = "ACCESS_43";

            // Validate(IModel) treats every element this delegate returns as an IEntry and casts
            // each one in its foreach.
            getMethod = ValidationUtilities.GetRoleMaps;

            PassedMessage = Resources.ROLEMAPS_PASSED;
            NotApplicableMessage = Resources.ROLEMAPS_NOT_APPLICABLE;

            StandardProfile pdfUA = new StandardProfile()
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.PDF_UA_1,
                CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                TestName = Resources.PDF_UA_7_1_ROLEMAPS_SEMANTICS,
                Description = Resources.PDF_UA_7_1_ROLEMAPS_SEMANTICS_DESC
            };

            _standardProfiles.Add(Standards.PDF_UA_1, pdfUA);

            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Initialize", "Finish");
            return true;
        }

        // ==========================================================
        protected ValidationResult Validate(IEntry entry, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Begin");
            string nodeName = entry.GetCustomTag();

            // Finds the document elements that carry this custom tag name. Whether any exist
            // decides both whether the heading test runs and whether the user-verification outcome
            // is reached.
            List<ITag> nodes = ValidationUtilities.GetElementsOfTagName(entry.GetModel(), nodeName);

            // When this branch is taken, nodeName is replaced by its standard tag. The cycle check
            // further down then uses that standard name instead of the custom one.
            if (nodes.Any() && entry.GetModel().IsHeadingTag(nodeName, true))
            {
                string tempTag = nodeName;
                nodeName = entry.GetModel().GetStandardTagForTagName(nodeName, false);

                // The text after the first character is parsed as the heading level. For example,
                // "H7" gives 7, which is above 6 and enters this branch, while "H3" falls through
                // to the cycle check. A one-character name skips the parse, and non-numeric text
                // after the first character makes int.Parse throw.
                if (nodeName.Length > 1 && int.Parse(nodeName.Substring(1)) > 6)
                {
                    string rolemappedTag = entry.GetMappedTo();
                    rolemappedTag = entry.GetModel().GetStandardTagForTagName(rolemappedTag, true);
                    // A mapped-to tag that resolves to ElementType.None passes. One that resolves
                    // to a known type fails as a non-standard heading, with "P" as AdditionalInfo.
                    if (CyviDor.Model.ModelUtil.GetElementType(rolemappedTag) == ElementType.None)
                    {
                        LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                        return ValidationResult.PASSED;
                    }
                    else
                    {
                        // tempTag keeps the custom name from before the replacement, so the
                        // message names the tag as it appears in the role map.
                        ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_ROLEMAP_NONSTANDARD_HEADING, tempTag), entry, "02-002");
                        resObj.FixObjectId = FixObjectIds.INCORRECT_ROLEMAP;
                        resObj.AdditionalInfo = "P";
                        resList.Add(resObj);
                        LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                        return ValidationResult.FAILED;
                    }
                }
            }

            string tagTypeName = nodeName;
            IRoleMap roleMap = entry.GetModel().GetDoc().GetRoleMap();
            Hashtable nodesVisted = new Hashtable();
            bool tagFoundInRoleMap = false;
            // RecurseThroughRoleMap fills nodesVisted and tagFoundInRoleMap. An empty return with
            // the flag set is reported as circular, listing the role map entries whose custom tag
            // was recorded.
            if (entry.GetModel().RecurseThroughRoleMap(tagTypeName, roleMap, ref nodesVisted, ref tagFoundInRoleMap) == String.Empty &
                tagFoundInRoleMap)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(
                        sID,
                        string.Format(Resources.FAILED_CIRCULAR_ROLEMAP, tagTypeName), entry);

                var roleMapCycles = from IEntry entry3 in roleMap
                                    where nodesVisted.ContainsKey(entry3.GetCustomTag())
                                    select entry3;
                List<IEntry> roleMapEntries = roleMapCycles.ToList();
                resObj.AdditionalInfo = roleMapEntries;

                // The Comment lists each involved mapping as custom->mappedTo followed by ", ",
                // e.g. "X->Y, Y->X, ".
                string info = string.Empty;
                foreach (IEntry entry1 in roleMapEntries)
                {
                    string tmp_info = entry1.GetCustomTag() + "->" + entry1.GetMappedTo() + ", ";
                    info += tmp_info;
                }
                resObj.Comment = info;

                resObj.FixObjectId = FixObjectIds.CIRCULAR_ROLEMAP;
                resList.Add(resObj);
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                return ValidationResult.FAILED;
            }
            else
            {
                // A mapping whose custom tag the document uses is left to a person to judge. An
                // unused custom tag reaches the final PASSED return and adds no entry.
                if (nodes.Any())
                {
                    ValidationResultObject resObj = ValidationUtilities.CreateUserVerifyEntry(sID,
                        string.Format(Resources.ROLEMAP_SEMANTIC_USERVERIFY, entry.GetCustomTag(), entry.GetMappedTo()), entry, "02-002");
                    resList.Add(resObj);
                    LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                    return ValidationResult.USER_VERIFICATION;
                }
            }

            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
            return ValidationResult.PASSED;
        }

        // ==========================================================
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Begin");
            ValidationResult ret = ValidationResult.PASSED;

            if (!Enabled)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }


            List<IModelElement> roleMaps = getMethod(model);

            if (roleMaps == null || roleMaps.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                // CreateNotApplicableEntry is given no index here, so the index is set on the
                // returned object.
                resObj.MatterhornIndex = "02-002";
                resList.Add(resObj);
                LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The foreach casts each element to IEntry, and any other type throws
            // InvalidCastException.
            foreach (IEntry entry in roleMaps)
            {
                ValidationResult result = Validate(entry, ref resList);
                // FAILED is kept once set. USER_VERIFICATION and WARNING overwrite each other, so
                // the last one wins; for example, FAILED followed by USER_VERIFICATION stays
                // FAILED.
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

            if (ret == ValidationResult.PASSED)
            {
                // The single pass entry appears only when every entry passed, including entries
                // whose custom tag the document never uses.
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }

            LL.ActionLogger.GetInstance.Log("Validation", "RoleMapSemantics", "Validate", "Finish");
            return ret;
        }

        // ==========================================================
        #endregion Public Methods
    }
}
