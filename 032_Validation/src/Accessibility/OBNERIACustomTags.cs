/*
 * Checks tag role mapping for OBNERIA checkpoint 3.5 in three stages that all append to one result
 * list. Unmapped tags returned by getMethod each go through the inherited per-tag Validate
 * overload, and the inherited ValidateStandardTypesNotRemapped stage runs next. ValidateCustomTags
 * then asks the user to confirm each distinct custom tag name whose type differs from the element
 * type it resolves to. Validate merges the three outcomes and adds a passed entry only when none
 * of them moved the result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;
using ElementType = CyviDor.Model.ElementType;

namespace Validation.Accessibility
{
    internal class OBNERIACustomTags : RoleMapAccessibility
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Initialize", "Begin");

            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_117";
            // getMethod supplies the list of tags without a role mapping, and Validate feeds them
            // one by one to the per-tag check.
            getMethod = ValidationUtilities.GetUnmappedTags;
            PassedMessage = Resources.ROLEMAPS_PASSED;
            NotApplicableMessage = "";

            StandardProfile standardProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA,
                CheckpointName = Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
                TestName = Resources.OBNERIA_3_5_CUSTOM_TAGS,
                Description = Resources.OBNERIA_3_5_CUSTOM_TAGS_DESC
            };

            _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Initialize", "Finish");
            return true;
        }

        protected ValidationResult ValidateCustomTags(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "ValidateCustomTags", "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "ValidateCustomTags", "Finish");
                return ValidationResult.SKIPPED;
            }
            // A tag counts as custom when its own type name differs from the name of the element
            // type it resolves to. Elements of type Tags are excluded.
            List<ITag> possibleCustomTags = ((from IModelElement element in ValidationUtilities.GetElementsOfType(model, ElementType.Document)
                where element is ITag
                      && (element as ITag).GetTagTypeName() != ModelUtil.GetElementTypeName(element.GetElementType())
                      && element.GetElementType() != ElementType.Tags
                select element as ITag)).ToList();

            // Entries are keyed by tag type name, so each distinct custom name produces one result
            // entry. For example, three Chapter tags mapped to Sect give a single user-verify
            // entry that lists all three elements.
            Hashtable issues = new Hashtable();
            foreach (var tag in possibleCustomTags)
            {
                if (issues.ContainsKey(tag.GetTagTypeName()))
                {
                    (issues[tag.GetTagTypeName()] as ValidationResultObject).AddElementWithIssue(tag);
                }
                else
                {
                    ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID,
                        string.Format(Resources.OBNERIA_CUSTOM_TAGS_ROLE_MAPPED_USER_VERIFY, tag.GetTagTypeName(), ModelUtil.GetElementTypeName(tag.GetElementType())),
                        tag);

                    // The entry carries the tag name in AdditionalInfo alongside the custom-tags
                    // mapping fix id.
                    resultObject.AdditionalInfo = tag.GetTagTypeName();
                    resultObject.FixObjectId = FixObjectIds.OBNERIA_CUSTOM_TAGS_MAPPING;
                    resList.Add(resultObject);
                    issues[tag.GetTagTypeName()] = resultObject;

                    // The result stays NOT_APPLICABLE when no custom tags exist, which is how
                    // Validate tells whether this stage found anything.
                    result = ValidationResult.USER_VERIFICATION;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "ValidateCustomTags", "Finish");
            return result;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Validate", "Begin");
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            ValidationResult result = ValidationResult.PASSED;

            List<IModelElement> unmappedTags = getMethod(model);

            if (unmappedTags != null && (unmappedTags.Count > 0))
            {
                foreach (var unmappedTag in unmappedTags)
                {
                    // Each unmapped tag goes through the inherited ITag overload. FAILED sticks
                    // once set, while USER_VERIFICATION and WARNING replace each other, so a
                    // USER_VERIFICATION followed by a WARNING ends as WARNING.
                    ValidationResult roleMapResult = Validate((ITag)(unmappedTag), ref resList);
                    if (roleMapResult == ValidationResult.FAILED)
                    {
                        result = ValidationResult.FAILED;
                    }
                    else if (roleMapResult == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                    {
                        result = ValidationResult.USER_VERIFICATION;
                    }
                    else if (roleMapResult == ValidationResult.WARNING && result != ValidationResult.FAILED)
                    {
                        result = ValidationResult.WARNING;
                    }
                }
            }

            // This stage can only raise the result to FAILED, and its other outcomes leave the
            // result unchanged.
            if (ValidateStandardTypesNotRemapped(model, ref resList) == ValidationResult.FAILED)
            {
                result = ValidationResult.FAILED;
            }

            // Any custom tag forces USER_VERIFICATION, unless the earlier stages set the result
            // to FAILED.
            if (ValidateCustomTags(model, ref resList) != ValidationResult.NOT_APPLICABLE && result != ValidationResult.FAILED)
            {
                result = ValidationResult.USER_VERIFICATION;
            }

            // A passed entry is added only when the merged result is still PASSED.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACustomTags", "Validate", "Finish");
            return result;
        }
    }
}
