/*
 * Checks a Table element's structure in three ways. Its children must come from a fixed list of
 * table parts, a THead or TFoot requires a TBody, and THead, TFoot and Caption each carry a count
 * restriction of 1. Initialize fills the base fields once, including those restrictions. The ITag
 * override of Validate forwards to the IModelElement overload, which runs the child check, the
 * TBody rule and the tag count check. The override then stamps every entry of this validator with
 * index 09-004.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    class TableStructural : StructuralChildrenValidator, IStructuralValidator, IValidator
    {
        protected ElementType[] _supportedElements = { ElementType.Table };
        protected ElementType[] allowedChildren = { ElementType.TH, ElementType.TD, ElementType.TR, ElementType.TBody, ElementType.THead, ElementType.TFoot, ElementType.Caption };

        #region IStructuralValidator, IValidator

        /// <summary>
        /// The Initialized guard keeps a second call from adding another STRUCTURAL profile or a
        /// duplicate set of count restrictions. It always returns true.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_1";
                this._allowedChildren = allowedChildren;

                getMethod = ValidationUtilities.GetTables;
                this.PassedMessage = Properties.Resources.TABLE_STRUCTURAL_PASSED;
                this.NotApplicableMessage = Properties.Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;
                this.GenerateDetailedLog = true;

                StandardProfile standard = new StandardProfile();
                standard.StandardCategory = Properties.Resources.STRUCTURAL_CATEGORY;
                standard.StandardName = Properties.Resources.STRUCTURAL_STANDARD;
                standard.CheckpointName = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE;
                standard.TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_TEST;
                standard.Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC;

                this._standardProfiles.Add(Standards.STRUCTURAL, standard);
                // These restrictions are added only inside the guard, so each appears once in
                // _tagRestrictions.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.Caption, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// The tag is cast to ITag throughout, so an element that is not an ITag throws
        /// InvalidCastException at the first cast.
        /// </summary>
        public ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Validate", "Begin");
            ValidationResult childResult = ValidateChildren((ITag)tag, ref resList);

            // Example: a Table holding a THead and TR rows but no TBody gives sectionCount 1 and
            // tbodyCount 0. The failed entry below is then added and the result forced to FAILED,
            // even if the children check passed.
            int sectionCount = ValidationUtilities.GetElementsOfType((ITag)tag, new[] { ElementType.THead, ElementType.TFoot }).Count;
            int tbodyCount = ValidationUtilities.GetElementsOfType((ITag)tag, ElementType.TBody, true).Count;
            if (sectionCount > 0 && tbodyCount == 0)
            {
                //this tag must have tbody
                ValidationResultObject failedResultObject = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_THEAD_TFOOT_NO_TBODY,
                    tag, "09-004");
                resList.Add(failedResultObject);
                childResult = ValidationResult.FAILED;
            }

            // When nothing has failed so far, the count check decides the result.
            if (childResult != ValidationResult.FAILED)
            {
                ActionLogger.GetInstance.Log("Validation", "TableStructural", "Validate", "Finish");
                return ValidateTagCount((ITag)tag, ref resList);
            }

            // On failure the count check still runs so that its entries reach resList, but its
            // return value is ignored and FAILED is returned.
            ValidateTagCount((ITag)tag, ref resList);

            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Validate", "Finish");
            return childResult;
        }

        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Validate", "Begin");
            // The cast to IModelElement selects the other overload. Without it, the call would
            // bind to this method again and recurse without end.
            ValidationResult result = Validate((IModelElement) tag, ref resList);

            // Every entry of this validator in the list is stamped, including entries from earlier
            // calls. No ToList is needed here because only properties change, not the list.
            foreach (ValidationResultObject resultObject in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID))
            {
                resultObject.MatterhornIndex = "09-004";
            }

            ActionLogger.GetInstance.Log("Validation", "TableStructural", "Validate", "Finish");
            return result;
        }

        public override ValidatorType Type
        {
            get
            {
                return ValidatorType.SHARED;
            }
        }

        #endregion IStructuralValidator, IValidator
    }
}
