/*
 * Checks the Placement attribute of figure tags against their parent in the tag tree for PDF/UA-1.
 * The model-level Validate gathers every Figure element, passes each one to the tag-level Validate
 * and combines their results. It adds a single passed entry only if no tag failed. The tag-level
 * Validate expects Placement Block exactly when the parent is the root Tags element or a Div, Art,
 * BlockQuote, Sect or NonStruct, and adds a failed entry with a suggested value otherwise. Called
 * on its own through ITagValidator, it adds only failures.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class PlacementAttribute : AccessibilityValidatorImpl, IAccessibilityValidator, ITagValidator
    {
        /// <summary>
        /// The figures, as getMethod names them, are the tags whose placement is checked.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Figure };

        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Initialize", "Begin");
            // The guard makes the setup, including the addition to _standardProfiles, happen once
            // per instance.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_167";
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Resources.PLACEMENT_ATTRIBUTE_PASSED;
                NotApplicableMessage = Resources.PLACEMENT_ATTRIBUTE_NOT_APPLICABLE;

                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = Resources.PDF_UA_1;
                whitespace.CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING;
                whitespace.TestName = Resources.PDF_UA_7_1_PLACEMENT_ATTRIBUTE;
                whitespace.Description = Resources.PDF_UA_7_1_PLACEMENT_ATTRIBUTE_DESC;
                _standardProfiles.Add(Validation.Standards.PDF_UA_1, whitespace);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Begin");
            ValidationResult retVal = ValidationResult.PASSED;
            // When the attributes are not IBoundedTagExtendedAttributes, placement falls back to
            // string.Empty and is compared like any other value.
            IBoundedTagExtendedAttributes individualAttributes = tag.GetExtendedAttributes() as IBoundedTagExtendedAttributes;
            string placement = individualAttributes != null ? individualAttributes.GetPlacement() : string.Empty;
            ValidationResultObject tempObj = null;

            // Block placement is accepted only under the container parents listed below. The
            // parent is cast to IModelElement, so a parent of any other type throws
            // InvalidCastException.
            if (placement == Resources.PLACEMENT_BLOCK)
            {
                switch (((IModelElement)tag.GetParent()).GetElementType())
                {
                    case ElementType.Tags:
                    case ElementType.Div:
                    case ElementType.Art:
                    case ElementType.BlockQuote:
                    case ElementType.Sect:
                    case ElementType.NonStruct: break;
                    // Any other parent, for example a P, means the figure should be Inline. The
                    // entry names the tag, the parent's element type and the Inline value, and
                    // carries PLACEMENT_TO_CORRECT_VALUE with Inline in AdditionalInfo as the
                    // value to apply.
                    default:
                        tempObj = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.PLACEMENT_ATTRIBUTE_FAILED, tag.GetTagTypeName(), ((IModelElement)tag.GetParent()).GetElementType(), Resources.PLACEMENT_INLINE),
                            tag, "01-006");
                        tempObj.FixObjectId = FixObjectIds.PLACEMENT_TO_CORRECT_VALUE;
                        tempObj.AdditionalInfo = Resources.PLACEMENT_INLINE;
                        resList.Add(tempObj);
                        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
                        return ValidationResult.FAILED;
                }
            }
            else
            {
                // For any placement other than Block, the same container parents now fail with
                // Block as the suggested value, and every other parent passes.
                switch (((IModelElement)tag.GetParent()).GetElementType())
                {
                    case ElementType.Tags:
                        // Under the root Tags element, the message uses the fixed text "Main root"
                        // in place of a tag type name.
                        tempObj = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.PLACEMENT_ATTRIBUTE_FAILED, tag.GetTagTypeName(), "Main root", Resources.PLACEMENT_BLOCK),
                            tag, "01-006");
                        tempObj.FixObjectId = FixObjectIds.PLACEMENT_TO_CORRECT_VALUE;
                        tempObj.AdditionalInfo = Resources.PLACEMENT_BLOCK;
                        resList.Add(tempObj);
                        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
                        return ValidationResult.FAILED;
                    case ElementType.Div:
                    case ElementType.Art:
                    case ElementType.BlockQuote:
                    case ElementType.Sect:
                    case ElementType.NonStruct:
                        // Here the message includes the parent's own tag type name, read through
                        // an ITag cast of the parent. For example, an inline figure inside a Sect
                        // fails with Block suggested.
                        tempObj = ValidationUtilities.CreateFailedEntry(sID, String.Format(Resources.PLACEMENT_ATTRIBUTE_FAILED, tag.GetTagTypeName(), (tag.GetParent() as ITag).GetTagTypeName(), Resources.PLACEMENT_BLOCK),
                            tag, "01-006");
                        tempObj.FixObjectId = FixObjectIds.PLACEMENT_TO_CORRECT_VALUE;
                        tempObj.AdditionalInfo = Resources.PLACEMENT_BLOCK;
                        resList.Add(tempObj);
                        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
                        return ValidationResult.FAILED;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
            // This is reached only when placement and parent match, so a passing tag adds nothing
            // to resList.
            return retVal;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Begin");
            // retVal starts as NOT_APPLICABLE so the loop can tell whether any tag result has been
            // taken yet.
            ValidationResult retVal = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Collects the elements whose type is listed in _supportedElements, which holds only
            // Figure.
            List<IModelElement> tempList = ValidationUtilities.GetElementsOfType(model, _supportedElements);

            if (tempList.Count == 0)
            {
                ValidationResultObject tempObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(tempObj);
                retVal = ValidationResult.NOT_APPLICABLE;
            }
            else
            {
                foreach (IModelElement elem in tempList)
                {
                    ITag tag = elem as ITag;
                    ValidationResult tempValidationResult = Validate(tag, ref resList);
                    // A failure sticks: once retVal is FAILED, neither branch changes it.
                    // Otherwise only the first tag's result replaces NOT_APPLICABLE, and later
                    // PASSED results leave it alone. For results PASSED, FAILED, PASSED, retVal
                    // goes from NOT_APPLICABLE to PASSED, then to FAILED, and stays FAILED.
                    if (tempValidationResult == ValidationResult.FAILED && retVal != ValidationResult.FAILED)
                    {
                        retVal = tempValidationResult;
                    }
                    else if (retVal == ValidationResult.NOT_APPLICABLE)
                    {
                        retVal = tempValidationResult;
                    }
                }
            }

            // The single passed entry for the whole run is added only when no tag failed; each
            // failed tag has already added its own entry.
            if (retVal == ValidationResult.PASSED)
            {
                ValidationResultObject tempObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(tempObj);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "PlacementAttribute", "Validate", "Finish");
            return retVal;
        }
    }
}
