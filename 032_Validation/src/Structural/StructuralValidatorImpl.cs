using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Validation.Structural
{
    /// <summary> Most of validations in this class basically check a given tag if it has allowed children and parent. </summary>
    public class StructuralValidatorImpl : ValidatorImpl, IValidator
    {
        /// <summary> Array of allowed parents of a certain tag. Every Tag has exactly one element in this array. </summary>
        protected ElementType[] _allowedParents;
        /// <summary> Array of allowed children of a certain tag. Every Tag has exactly one element in this array.</summary>
        protected ElementType[] _allowedChildren;

        /// <summary> Old method getAllowedParents. </summary>
        protected virtual ElementType[] getAllowedParents()
        {
            // Subclasses override this to supply parents that depend on the tag. The base version
            // returns the array set during initialization.
            return _allowedParents;
        }

        /// <summary>
        /// Passed into parent-failure entries. It starts empty, so entries carry no index unless a
        /// subclass sets one or stamps it afterwards.
        /// </summary>
        protected string MatterhornIndex { get; set; }

        /// <summary>
        /// Sets up the profiles and the allowed tags of the check; each check overrides it.
        /// </summary>
        public virtual bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Checks one tag of the list that getMethod returns; each check overrides it.
        /// </summary>
        public virtual ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            return ValidationResult.PASSED;
        }

        public bool GenerateDetailedLog
        {
            // The cast assumes the property was stored as a bool. Validators that never set it
            // would fail on unboxing if the stored value is null.
            get { return (bool)GetProperty("GENERATE_DETAILED_LOGS"); }
            set { SetProperty("GENERATE_DETAILED_LOGS", value); }
        }

        /// <summary>
        /// Used for storing the count restritions on tags when making sure a tag has the proper number of child tags
        /// </summary>
        protected List<TagCountRestriction> _tagRestrictions = new List<TagCountRestriction>();

        public StructuralValidatorImpl()
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "StructuralValidatorImpl", "Begin");
            MatterhornIndex = "";
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "StructuralValidatorImpl", "Finish");
        }

        /// <summary>
        /// Inspects children of a given tag. If a child of the given tag isn't a tag or isn't in _allowedChildren array,
        /// the function returns FAILED result. With detailed logging every wrong child is reported,
        /// otherwise a single entry with the number of wrong children is reported.
        /// If all children of a given tag are correct function returns PASSED result.
        /// </summary>
        /// <param name="tag">Tag that need to check children.</param>
        /// <param name="resList">List result gathering.</param>
        /// <returns>PASSED - if children are OK, FAILED - if children don't.</returns>
        public virtual ValidationResult ValidateChildren(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateChildren", "Begin");

            // Starts as PASSED and only ever moves to FAILED, so a tag with no children passes.
            ValidationResult result = ValidationResult.PASSED;
            int tagChildrenFailCount = 0;
            foreach (IModelElement child in tag)
            {
                // Non-tag children, such as content items, are never allowed here. They are
                // reported with the element-nesting fix id rather than the tag-nesting one.
                bool isTag = child is ITag;
                bool childAllowed = false;
                // Fallback text for non-tag children. Tag children are reported by their tag type
                // name instead.
                string violationString = child.GetElementType().ToString();
                FixObjectIds fixObjectId;
                if (isTag)
                {
                    var tmpchild = (ITag) child;
                    // Membership uses the element type, while the message uses the tag type name.
                    // A child can therefore be rejected under a name that differs from its element
                    // type.
                    childAllowed = _allowedChildren.Contains(child.GetElementType());
                    violationString = tmpchild.GetTagTypeName();
                    fixObjectId = FixObjectIds.INCORRECT_TAG_NESTING;
                }
                else
                    fixObjectId = FixObjectIds.INCORRECT_ELEMENT_NESTING;
                if (!isTag || !childAllowed)
                {
                    // In detailed mode each bad child gets its own entry, pointing at the child so
                    // it can be located.
                    if (GenerateDetailedLog)
                    {
                        ValidationResultObject resobj = ValidationUtilities.CreateFailedEntry(sID, String.Format(Validation.Properties.Resources.INVALID_CHILD, tag.GetTagTypeName(), violationString), child );
                        resobj.FixObjectId = fixObjectId;
                        result = ValidationResult.FAILED;

                        resList.Add( resobj );
                    }
                    else
                        tagChildrenFailCount++;
                }
            }


            // A single summary entry is raised on the parent tag. For example, 3 bad children
            // under one tag produce one entry stating 3.
            if (!GenerateDetailedLog && tagChildrenFailCount > 0)
            {
                ValidationResultObject resobj = ValidationUtilities.CreateFailedEntry(sID, String.Format(Validation.Properties.Resources.INVALID_CHILDREN, tagChildrenFailCount), tag);
                result = ValidationResult.FAILED;

                resList.Add(resobj);
            }

            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateChildren", "Finish");
            return result;
        }

        /// <summary>
        /// Checks a parent of a given tag. Call getAllowedParents method to get all jind of tags a parent of a given tag can be.
        /// If a tag's parent isn't in a given list, returns FAILED. Otherwise returns PASSED.
        /// </summary>
        /// <param name="tag">Tag that need to check the parent.</param>
        /// <param name="resList">List result gathering.</param>
        /// <returns>Result of validation.</returns>
        public virtual ValidationResult ValidateParent(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateParent", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // Read through the virtual method, so an override can widen or narrow the allowed
            // parents for each call.
            ElementType[] allowedParents = getAllowedParents();
            // Every validated element is expected to have a parent. The tags root counts as a
            // parent and is matched like any other type.
            var tmpParent = tag.GetParent();

            var parentOK = allowedParents.Contains(tmpParent.GetElementType());
            var parentType = tmpParent.GetElementType().ToString();
            var tagType = tag.GetElementType().ToString();
            if (!parentOK)
            {
                parentType = tmpParent.GetElementType().ToString();
                // Tags are named by their tag type name, for example a custom role name, rather
                // than by their element type, so the message matches what the author sees.
                if (tmpParent is ITag)
                    parentType = (tmpParent as ITag).GetTagTypeName();

                // This compares the display name with the enum name. It only matches when the
                // parent is not an ITag, or when its tag name equals that enum text.
                if (parentType == ElementType.Tags.ToString())
                    parentType = "Tags Root"; //if the parent type is STAGROOT we report it as Tags Root instead

                string str;
                FixObjectIds fixObjectId;
                // Non-tag elements and tags use different message texts and fix ids, so the repair
                // step knows which kind of nesting to correct.
                if (!ValidationUtilities.IsTag(tag))
                {
                    str = Validation.Properties.Resources.INVALID_PARENT;
                    fixObjectId = FixObjectIds.INCORRECT_ELEMENT_NESTING;
                }
                else
                {
                    str = Validation.Properties.Resources.INVALID_PARENT_FOR_TAG;
                    fixObjectId = FixObjectIds.INCORRECT_TAG_NESTING;
                    tagType = (tag as ITag).GetTagTypeName();
                }
                ValidationResultObject resobj = ValidationUtilities.CreateFailedEntry(sID, String.Format(str, tagType, parentType), tag, MatterhornIndex );
                resobj.FixObjectId = fixObjectId;

                result = ValidationResult.FAILED;
                resList.Add( resobj );
            }
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateParent", "Finish");
            return result;
        }

        /// <summary>
        /// Validates full model tag by tag using Validate method for a single tag.
        /// </summary>
        /// <param name="model">Model need to validate.</param>
        /// <param name="resList">List result gathering</param>
        /// <returns>PASSED, FAILED or SKIPPED result of validation.</returns>
        public virtual ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "Validate", "Begin");

            ValidationResult result = ValidationResult.PASSED;
            // A disabled validator adds nothing to the results list and reports SKIPPED.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> tagList = getMethod(model);

            // If no element of the supported kind exists, exactly one not-applicable entry is
            // added, and no per-tag validation runs.
            if (tagList == null || tagList.Count == 0)
            {
                ValidationResultObject resobj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add( resobj );
                ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            //This validator passes only if all validated tags of a given model passes.
            foreach (ITag tag in tagList)
            {
                ValidationResult res = Validate(tag, ref resList);
                // Precedence is FAILED over USER_VERIFICATION or WARNING. Between the latter two,
                // the last one seen wins, because neither blocks the other.
                if (res == ValidationResult.FAILED)
                {
                    result = ValidationResult.FAILED;
                }
                else if (res == ValidationResult.USER_VERIFICATION && result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
                else if (res == ValidationResult.WARNING && result != ValidationResult.FAILED)
                {
                    result = ValidationResult.WARNING;
                }
            }

            // A passed entry is added only when every tag passed. Otherwise the per-tag entries
            // already describe the outcome.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject resobj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add( resobj );
            }

            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Method for that checks the number of tags of a given type exist within a tag.
        /// If a tag doesn't have the proper amount of child tags then it will return a failed result
        /// </summary>
        /// <param name="tag">Tag that need to count the child tags</param>
        /// <param name="resList">List result gathering</param>
        /// <returns></returns>
        public virtual ValidationResult ValidateTagCount(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateTagCount", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            //(tagName, count)
            var childrenTagCount = _tagRestrictions.Cast<TagCountRestriction>().Select(r => new
            {
                TagName = r.TagType,
                TagCount = tag.Cast<IModelElement>().Where(elem => r.TagType == ((IModelElement)elem).GetElementType())
                    .GroupBy(elem => ((IModelElement)elem).GetElementType())
                    .Select(g => g.Count()).FirstOrDefault(),
            });
            //if the list of tags with counts is empty then it means there are no children tags at all
            if (childrenTagCount.Count() == 0)
            {
                foreach (TagCountRestriction i in _tagRestrictions)
                {
                    if (i.MinCount > 0)
                    {
                        ValidationResultObject minResultObj = ValidationUtilities.CreateFailedEntry( sID,
                            String.Format( Validation.Properties.Resources.FAILED_COUNT_TEST_MIN, ((IModelElement)tag).GetElementType(),
                                            0,
                                            i.TagType,
                                           i.MinCount ), (IModelElement)tag);
                        resList.Add(minResultObj);
                    }
                }
            }
            if (childrenTagCount.Count( ) > 0)
            {
                // Joining back to the restrictions pairs each count with its limits. With max 3
                // and count 4, one max entry is added stating 4 against 3.
                var broken = from tmpElem in childrenTagCount                // This checks for counts greater than permitted maximum.
                             join r in _tagRestrictions on tmpElem.TagName equals r.TagType
                             where tmpElem.TagCount > r.MaxCount
                             select new { tmpElem.TagName, tmpElem.TagCount, r.MaxCount };
                if (broken.Count( ) > 0)
                {
                    result = ValidationResult.FAILED;
                    foreach ( var y in broken )
                    {
                        ValidationResultObject resobj =
                        ValidationUtilities.CreateFailedEntry( sID,
                                String.Format( Validation.Properties.Resources.FAILED_COUNT_TEST_MAX, $"{((IModelElement)tag).GetElementType( )}",
                                                                                                       $"{y.TagCount}",
                                                                                                       $"{y.TagName}",
                                                                                                       y.MaxCount ), (IModelElement)tag );
                        resList.Add( resobj );
                    }

                }
                // Minimum check on the same counts. With min 1 and count 0, one min entry is added
                // stating 0 against 1.
                var brokenMin = from tmpElem in childrenTagCount
                                    //This checks for counts less than permitted minimum
                                join r in _tagRestrictions on tmpElem.TagName equals r.TagType
                                where tmpElem.TagCount < r.MinCount
                                select new { tmpElem.TagName, tmpElem.TagCount, r.MinCount };
                if (brokenMin.Count( ) > 0)
                {
                    result = ValidationResult.FAILED;
                    foreach ( var id in brokenMin )
                    {
                        ValidationResultObject resobj =
                                     ValidationUtilities.CreateFailedEntry(
                                                            sID,
                                                            String.Format(
                                                                Validation.Properties.Resources.FAILED_COUNT_TEST_MIN,
                                                                ((IModelElement)tag).GetElementType( ),
                                                                id.TagCount,
                                                                id.TagName, id.MinCount ), (IModelElement)tag );
                        resList.Add( resobj );
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "ValidateTagCount", "Finish");
            return result;
        }

        /// <summary>
        /// Get structural validator type.
        /// </summary>
        public virtual ValidatorType Type
        {
            // Subclasses override this to reclassify themselves.
            get { return ValidatorType.STRUCTURAL; }
        }

        /// <summary>
        /// Check if validator is using validator specific aspects.
        /// </summary>
        /// <returns>True if validator uses validator specific aspects and false otherwise</returns>
        public virtual bool isElementSpecific()
        {
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "isElementSpecific", "Begin");
            ActionLogger.GetInstance.Log("Validation", "StructuralValidatorImpl", "isElementSpecific", "Finish");
            return true;
        }
    }
}
