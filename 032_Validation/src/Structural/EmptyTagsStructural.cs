/*
 * Finds tags that have no children and reports them at a configurable status, with table cells (TD
 * or TH) kept apart from all other tags. Initialize must run first. It sets getMethod as the tag
 * source, registers the structural profile, and sets the defaults: FAILED for other tags and
 * WARNING for cells. Validate then walks every element that getMethod returns and adds a failed or
 * warning entry for each empty tag whose group status calls for one. It folds these into one
 * result, where FAILED outranks WARNING and WARNING outranks PASSED.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    internal class EmptyTagsStructural : ValidatorImpl, IValidator
    {
        /// <summary>
        /// Status for an empty tag that does not resolve to TD or TH. During the element walk, only
        /// FAILED and WARNING produce an entry. PASSED and NOT_APPLICABLE matter only in the two
        /// early exits of Validate, and there both statuses must agree.
        /// </summary>
        public ValidationResult StatusWhenTagEmpty
        {
            get { return (ValidationResult)GetProperty("STATUS_WHEN_EMPTY_TAG"); }
            set { SetProperty("STATUS_WHEN_EMPTY_TAG", value); }
        }

        /// <summary>
        /// Status for an empty TD or TH, read the same way as StatusWhenTagEmpty. FAILED or WARNING
        /// adds one entry per empty cell, and any other value lets empty cells go without an entry.
        /// </summary>
        public ValidationResult StatusWhenCellEmpty
        {
            get { return (ValidationResult)GetProperty("STATUS_WHEN_EMPTY_CELL"); }
            set { SetProperty("STATUS_WHEN_EMPTY_CELL", value); }
        }

        #region IValidator Members

        public bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Initialize", "Begin");
            // A repeat call leaves here, before the STRUCTURAL profile would be added a second
            // time and before the defaults below could replace statuses a caller changed.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            // Validate takes its elements from this delegate, so it must be set before Validate
            // runs.
            getMethod = ValidationUtilities.GetTags;

            PassedMessage = Properties.Resources.ALT_NO_CONTENT_STRUCTURAL_PASSED;
            NotApplicableMessage = Properties.Resources.ALT_NO_CONTENT_STRUCTURAL_NOT_APPLICABLE;

            _id = "Struct_20";

            StandardProfile p = new StandardProfile
            {
                StandardCategory = Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName = Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName = Properties.Resources.STRUCTURAL_CHECKPOINT_WARNINGS,
                TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS,
                Description = Properties.Resources.STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS_DESC
            };
            _standardProfiles.Add(Standards.STRUCTURAL, p);

            // After the first Initialize, empty ordinary tags fail and empty cells only warn.
            StatusWhenTagEmpty = ValidationResult.FAILED;
            StatusWhenCellEmpty = ValidationResult.WARNING;
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Initialize", "Finish");
            return true;
        }

        public ValidatorType Type
        {
            get { return ValidatorType.STRUCTURAL; }
        }

        public bool isElementSpecific()
        {
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "isElementSpecific", "Begin");
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "isElementSpecific", "Finish");
            return false;
        }

        protected bool ContainsChildren(IModelElementContainer tag)
        {
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "ContainsChildren", "Begin");
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "ContainsChildren", "Finish");
            // The direct cast throws InvalidCastException for a container that does not also
            // implement IEnumerableModelElement.
            return ((IEnumerableModelElement)tag).HasChildren();
        }

        public ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Validate", "Begin");
            // retVal only rises, from PASSED to WARNING to FAILED, and a FAILED is never lowered.
            var retVal = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // When both statuses are NOT_APPLICABLE, Validate adds one not-applicable entry and
            // skips the walk. If only one is NOT_APPLICABLE, the walk still runs and adds nothing
            // for that group.
            if (StatusWhenTagEmpty == ValidationResult.NOT_APPLICABLE && StatusWhenCellEmpty == ValidationResult.NOT_APPLICABLE)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Properties.Resources.EMPTY_TAGS_NOT_APPLICABLE));
                ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // When both statuses are PASSED, Validate adds a passed entry without looking at any
            // element.
            if (StatusWhenCellEmpty == ValidationResult.PASSED && StatusWhenTagEmpty == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.EMPTY_TAGS_PASSED));
                ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // An element is considered only if it is an IModelElementContainer, has no children
            // and is an ITag; anything else is skipped without an entry.
            foreach (var element in getMethod(model))
            {
                if (element is IModelElementContainer)
                {
                    var elem = element as IModelElementContainer;
                    if (!ContainsChildren(elem))
                    {
                        if (elem is ITag)
                        {
                            var tag = elem as ITag;
                            // The tag's type name is first resolved through
                            // model.GetStandardTagForTagName, so the cell test uses the resolved
                            // standard tag rather than the raw name.
                            ElementType type =
                                ModelUtil.GetElementType(model.GetStandardTagForTagName(tag.GetTagTypeName(), false));

                            if (type == ElementType.TD || type == ElementType.TH)
                            {
                                if (StatusWhenCellEmpty == ValidationResult.FAILED)
                                {
                                    var item = ValidationUtilities.CreateFailedEntry(
                                            sID,
                                            string.Format(Properties.Resources.EMPTY_TAGS_FAILED,
                                                          tag.GetTagTypeName()), elem);
                                    // Failed and warning entries share the EMPTY_TAGS_FAILED text
                                    // with the tag type name filled in, and all carry the same
                                    // FixObjectId.
                                    item.FixObjectId = FixObjectIds.EMPTY_TAG;
                                    resList.Add(item);
                                    retVal = ValidationResult.FAILED;
                                }
                                else if (StatusWhenCellEmpty == ValidationResult.WARNING)
                                {
                                    var item = ValidationUtilities.CreateWarningEntry(
                                            sID,
                                            string.Format(Properties.Resources.EMPTY_TAGS_FAILED,
                                                          tag.GetTagTypeName()), elem);
                                    item.FixObjectId = FixObjectIds.EMPTY_TAG;
                                    resList.Add(item);
                                    // Example with the defaults: an empty TD sets WARNING, then an
                                    // empty P sets FAILED. If the P came first, the later TD would
                                    // find FAILED and keep it. Either order ends with FAILED and
                                    // two entries.
                                    if (retVal != ValidationResult.FAILED)
                                        retVal = ValidationResult.WARNING;
                                }
                            }
                            else
                            {
                                if (StatusWhenTagEmpty == ValidationResult.FAILED)
                                {
                                    var item = ValidationUtilities.CreateFailedEntry(
                                            sID,
                                            string.Format(Properties.Resources.EMPTY_TAGS_FAILED,
                                                          tag.GetTagTypeName()), elem);
                                    item.FixObjectId = FixObjectIds.EMPTY_TAG;
                                    resList.Add(item);
                                    retVal = ValidationResult.FAILED;
                                }
                                else if (StatusWhenTagEmpty == ValidationResult.WARNING)
                                {
                                    var item = ValidationUtilities.CreateWarningEntry(
                                            sID,
                                            string.Format(Properties.Resources.EMPTY_TAGS_FAILED,
                                                          tag.GetTagTypeName()), elem);
                                    item.FixObjectId = FixObjectIds.EMPTY_TAG;
                                    resList.Add(item);
                                    if (retVal != ValidationResult.FAILED)
                                        retVal = ValidationResult.WARNING;
                                }
                            }
                        }
                    }
                }
            }

            // A passed entry is added only when nothing was flagged. That covers a model with no
            // empty tags, and also mixed statuses that produce no entries for either group.
            if (retVal == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.EMPTY_TAGS_PASSED));
            }
            ActionLogger.GetInstance.Log("Validation", "EmptyTagsStructural", "Validate", "Finish");
            return retVal;
        }
        #endregion
    }
}
