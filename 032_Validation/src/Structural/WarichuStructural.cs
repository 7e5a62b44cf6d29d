/*
 * Validates the children of each Warichu tag. Initialize, which runs once and is deferred by the
 * constructor, sets the collector, messages, id, allowed WT and WP children, a one-WT count
 * restriction and a structural profile. Validate combines the inherited child and tag-count
 * checks, then, only if both passed, requires that WP tags be absent or come as exactly two with
 * one element between them. It finally sets the Matterhorn index 09-008 on every entry in resList
 * that carries this validator's id.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This checks if the order of the tags inside a warichu tag is correct
    /// </summary>
    internal class WarichuStructural : StructuralChildrenValidator, IStructuralValidator, IValidator
    {
        #region Private Members
        /// <summary>
        /// GetElementSpecificName returns this array, which lists the one element type this
        /// validator handles.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Warichu };
        /// <summary>
        /// Copied into _allowedChildren by Initialize. Only WT and WP are accepted as children.
        /// </summary>
        protected ElementType[] allowedChildren = new ElementType[] { ElementType.WT, ElementType.WP };
        #endregion

        public WarichuStructural() : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(WarichuStructural),
                "Begin");
            // Leaving Initialized false defers configuration until Initialize is called.
            Initialized = false;//We don't want to initialize automatically, only when needed
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(WarichuStructural),
                "Finish");
        }
        /// <summary>
        /// Initializes the object
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(Initialize),
                "Begin");
            // A second call returns at once, so the profile and the WT restriction are never added
            // twice.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                    nameof(WarichuStructural),
                    nameof(Initialize),
                    "Finish");
                return true;
            }
                
            Initialized = true;
            PassedMessage = Resources.WARICHU_STRUCTURAL_PASSED;
            NotApplicableMessage = Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;

            getMethod = ValidationUtilities.GetWarichus;
            _id = "Struct_23";
            // The child rule set comes from the allowedChildren field declared above.
            _allowedChildren = allowedChildren;
            GenerateDetailedLog = true;
            StandardProfile prof = new StandardProfile();
            prof.StandardCategory = Resources.STRUCTURAL_CATEGORY;
            prof.StandardName = Resources.STRUCTURAL_STANDARD;
            prof.CheckpointName = Resources.STRUCTURAL_CHECKPOINT_WARICHU;
            prof.TestName = Resources.STRUCTURAL_CHECKPOINT_WARICHU_TEST;
            prof.Description = Resources.STRUCTURAL_CHECKPOINT_WARICHU_TEST_DESC;
            _standardProfiles.Add(Standards.STRUCTURAL, prof);
            // This restriction on WT is checked by ValidateTagCount in Validate.
            _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
        /// <summary>
        /// Gives the types the validator will handle
        /// </summary>
        /// <returns></returns>
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(GetElementSpecificName),
                "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(GetElementSpecificName),
                "Finish");

            // The field's array itself is returned, not a copy, so a caller that changes it
            // changes this validator.
            return _supportedElements;
        }
        /// <summary>
        /// Performs the validation.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="resList"></param>
        /// <returns></returns>
        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(Validate),
                "Begin");

            // Both checks run even if the first fails, so each can add its own entries to resList.
            ValidationResult childResult = ValidateChildren(tag, ref resList);
            ValidationResult tagCountResult = ValidateTagCount(tag, ref resList);

            // A failure from either check makes the whole result FAILED. Otherwise the child-check
            // result is kept.
            if (childResult == ValidationResult.FAILED || tagCountResult == ValidationResult.FAILED)
            {
                childResult = ValidationResult.FAILED;
            }
            
            //Check for additional warichu punctuation restrictions. If present, there must be two warichu punctuation tags with exactly one tag between them
            if (childResult != ValidationResult.FAILED)
            {
                // Collects the WP elements among the tag's enumerated children, in their
                // enumeration order.
                var puncts = tag.Cast<IModelElement>()
                    .Where(elem => elem.GetElementType() == ElementType.WP)
                    .Select(elem => elem as ITag)
                    .ToList();

                // Zero WP tags is fine. One, three or more fail with a single entry.
                if (puncts.Count != 0 && puncts.Count != 2)
                {
                    ValidationResultObject obj = ValidationUtilities.CreateFailedEntry(sID, Resources.WARICHU_STRUCTURAL_FAILED, tag);

                    resList.Add(obj);
                    childResult = ValidationResult.FAILED;
                }
                else if (puncts.Count == 2)
                {
                    ITag punc1 = puncts.ElementAt(0);
                    ITag punc2 = puncts.ElementAt(1);
                    int punc1Index = tag.GetChildElementIndex(punc1);
                    int punc2Index = tag.GetChildElementIndex(punc2);

                    // The two WP tags must be exactly two positions apart, with one element
                    // between them. For example, WP, WT, WP gives indices 0 and 2 and passes; WP,
                    // WP, WT gives 0 and 1, and WP, WT, WT, WP gives 0 and 3, and both fail.
                    if (punc1Index != punc2Index - 2)
                    {
                        ValidationResultObject obj = ValidationUtilities.CreateFailedEntry(sID, Resources.WARICHU_STRUCTURAL_INVALID_ORDER_FAILED, tag);

                        resList.Add(obj);
                        childResult = ValidationResult.FAILED;
                    }
                }
            }

            // The failed entries above are created without an index. This stamps 09-008 on every
            // entry with this validator's id, including any added by earlier calls on the same
            // list.
            foreach (ValidationResultObject obj in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
            {
                obj.MatterhornIndex = "09-008";
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WarichuStructural),
                nameof(Validate),
                "Finish");

            return childResult;
        }

        public override ValidatorType Type
        {
            get
            {
                return ValidatorType.SHARED;
            }
        }
    }
}
