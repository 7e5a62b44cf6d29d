/*
 * Fails each tag whose type, after role mapping, is not a standard structure type, and lets every
 * element that is not a tag pass.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Accessibility;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// Base of the semantic tagging check: every tag must be, or be role mapped to, a standard
    /// structure type.
    /// </summary>
    internal class TagNestingSemanticAppropriateness : AccessibilityValidatorImpl
    {
        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            ITag tag = element as ITag;
            if (tag == null)
            {
                return ValidationResult.PASSED;
            }
            // Looks up the role mapping of the tag's own name. An empty or null result fails just
            // as a non-standard mapping does.
            string standardType = tag.GetModel().GetStandardTagForTagName(tag.GetTagTypeName(), false);
            if (!string.IsNullOrEmpty(standardType) && ValidationUtilities.IsStandardTagType(ModelUtil.GetElementType(standardType)))
            {
                return ValidationResult.PASSED;
            }
            // A failure adds one entry naming the tag's type, with its fix id. A pass adds no
            // entry, since this method checks a single element.
            ValidationResultObject failed = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.SEMANTIC_TAGS_FAILED, tag.GetTagTypeName()), tag, "02-001");
            failed.FixObjectId = FixObjectIds.TAG_NESTING_SEMATIC_APPROPRIATENESS;
            resList.Add(failed);
            return ValidationResult.FAILED;
        }
    }
}
