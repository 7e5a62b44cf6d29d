/*
 * Checks list structure tags. An L may hold only LI and Caption children, and an LI must sit under
 * an L and hold only Lbl and LBody children, with count limits on those two. Validate(IModel)
 * gathers every L and LI element and passes each one to Validate(ITag). That method loads the
 * allowed parents, allowed children and count limits into fields shared with the
 * StructuralValidatorImpl base, then runs the base checks. OBNERIAListSection_F inherits all of
 * this and changes only the id and the profile.
 */
using System;
using System.Collections.Generic;
using Validation.Structural;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIAList : StructuralValidatorImpl, IAccessibilityValidator, IValidator
    {
        protected ElementType[] _listItemAllowedParents = { ElementType.L };

        protected ElementType[] _listItemAllowedChildren = { ElementType.Lbl, ElementType.LBody };

        protected ElementType[] _listAllowedChildren = { ElementType.LI, ElementType.Caption };

        /// <summary>
        /// The element types this validator gathers from the model and returns from
        /// GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.L, ElementType.LI };

        public OBNERIAList()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "OBNERIAList", "Begin");
            // The real setup is left to Initialize, which does it on its first call.
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "OBNERIAList", "Finish");
        }
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "Initialize", "Begin");
            // Runs once, so the Standards.OBNERIA key is added only on the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_97";
                getMethod = ValidationUtilities.GetLists;
                PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                GenerateDetailedLog = true;
                StandardProfile standard = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_5_LISTS_AND_TABLES,
                    TestName = Resources.OBNERIA_5_1_LIST,
                    Description = Resources.OBNERIA_5_1_LIST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA,standard);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
        "OBNERIAList",
        "Initialize", "Finish");
            return true;
        }

        public override ValidatorType Type
        {
            get
            {
                return ValidatorType.ACCESSIBILITY;
            }
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAList",
            "Validate", "Begin");

            ValidationResult valRes = ValidationResult.PASSED;
            ElementType elementType = tag.GetElementType();
            // These fields are shared between calls, so they are reset for each tag and an L is
            // not checked against rules left by a previous LI.
            _allowedParents = null;
            _tagRestrictions.Clear();
            // An element that is neither L nor LI returns PASSED without any check.
            if (elementType == ElementType.L)
            {
                _allowedChildren = _listAllowedChildren;
                // An L is checked only for its children; its parent is not constrained.
                valRes = ValidateChildren(tag, ref resList);
            }
            else if (elementType == ElementType.LI)
            {
                _allowedParents = _listItemAllowedParents;
                _allowedChildren = _listItemAllowedChildren;

                //only one lbl and one lbody allowed
                _tagRestrictions.Add(new TagCountRestriction(ElementType.Lbl, Int32.MaxValue, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.LBody, Int32.MaxValue, 1));

                // All three checks run even after one fails, so every problem of the item is
                // written to resList; any FAILED makes the item FAILED.
                valRes = ValidateParent(tag, ref resList);
                ValidationResult valResFromChildren = ValidateChildren(tag, ref resList);
                if (valRes == ValidationResult.FAILED || valResFromChildren == ValidationResult.FAILED)
                {
                    valRes = ValidationResult.FAILED;
                }
                valResFromChildren = ValidateTagCount(tag, ref resList);
                if (valRes == ValidationResult.FAILED || valResFromChildren == ValidationResult.FAILED)
                {
                    valRes = ValidationResult.FAILED;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
          "OBNERIAList",
          "Validate", "Finish");
            return valRes;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
         "OBNERIAList",
         "Validate", "Begin");

            // Starts as NOT_APPLICABLE so that the first tag's result replaces it.
            ValidationResult valRes = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
  "OBNERIAList",
  "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> listOfTags = ValidationUtilities.GetElementsOfType(model, _supportedElements);
            // With no L or LI tags, a not-applicable entry is added and no per-tag checks run.
            if (listOfTags.Count == 0)
            {
                ValidationResultObject result = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(result);
                valRes = ValidationResult.NOT_APPLICABLE;
            }
            else
            {
                foreach (IModelElement me in listOfTags)
                {
                    // Each gathered element is treated as a tag; Validate(ITag) reads its element
                    // type first.
                    ITag tag = me as ITag;
                    ValidationResult thisRes = Validate(tag, ref resList);
                    // After the first tag, only FAILED can replace the total, and once it is
                    // FAILED it stays that way. For results PASSED, FAILED, PASSED the total goes
                    // NOT_APPLICABLE, PASSED, FAILED, FAILED.
                    if (thisRes == ValidationResult.FAILED && valRes != ValidationResult.FAILED)
                        valRes = thisRes;
                    else if (valRes == ValidationResult.NOT_APPLICABLE)
                        valRes = thisRes;
                }
            }
            // The summary passed entry is written only when no tag failed, after any detail
            // entries from the tag checks.
            if (valRes == ValidationResult.PASSED)
            {
                // add the passed result message
                ValidationResultObject result = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(result);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
         "OBNERIAList",
         "Validate", "Finish");
            return valRes;
        }
    }
}
