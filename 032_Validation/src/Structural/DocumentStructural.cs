/*
 * Checks that a document tag sits directly under the root of the tag tree and that the model holds
 * exactly one such tag. The model-level Validate collects every document tag through getMethod,
 * reports a count above one, then runs the tag-level Validate on each tag. That tag-level check
 * delegates to the inherited ValidateParent, using the allowed parents that Initialize copies into
 * _allowedParents. A single passing document tag must also be the only child of its parent.
 * Findings are appended to the shared resList, and the strongest outcome is returned.
 */
using CyviDor.Model;
using CyviDor.Model.Impl;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Validation.Structural
{
    class DocumentStructural : StructuralParentValidator, IStructuralValidator
    {
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Document };//SECTION is /Document
        /// <summary>
        /// The check uses this list through _allowedParents: a document tag must sit at the root
        /// of the tag tree.
        /// </summary>
        protected ElementType[] allowedParents = new ElementType[] { ElementType.Tags };

        /// <summary>
        /// Starts uninitialized so that the first Initialize call does the full setup.
        /// </summary>
        public DocumentStructural() : base()
        {
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "DocumentStructural", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "DocumentStructural", "Finish");
        }

        /// <summary>
        /// The Initialized guard makes repeat calls return early, so the profile below is added
        /// only once under the STRUCTURAL key.
        /// </summary>
        public override bool Initialize()
        {

            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Initialize", "Begin");

            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Initialize", "Finish");
                return true;
            }


            Initialized = true;

            // Model-level Validate calls this delegate to gather the document tags it checks.
            getMethod = ValidationUtilities.GetDocuments;
            this.PassedMessage = Validation.Properties.Resources.DOCUMENT_STRUCTURAL_PASSED;
            this.NotApplicableMessage = Validation.Properties.Resources.DOCUMENT_STRUCTURAL_NOT_APPLICABLE;
            this._id = "Struct_4";
            // ValidateParent reads _allowedParents, not the field of the same name, so the parent
            // rule takes effect only after this assignment.
            this._allowedParents = allowedParents;

            StandardProfile profile = new StandardProfile()
            {
                StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_DOCUMENT,
                TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_DOCUMENT_TEST,
                Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_DOCUMENT_DESC
            };
            this._standardProfiles.Add(Standards.STRUCTURAL, profile);

            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Initialize", "Finish");

            return true;
        }

        /// <summary>
        /// Returns the element types this validator is registered for, only Document.
        /// </summary>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "GetElementSpecificName", "Finish");
            return this._supportedElements;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }

        /// <summary>
        /// Checks one document tag's parent through the inherited ValidateParent; its findings go
        /// into resList.
        /// </summary>
        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Begin");
            var res = ValidateParent(tag, ref resList);
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Finish");
            return res;
        }

        /// <summary>
        /// Returns SKIPPED when disabled, NOT_APPLICABLE when no document tags exist, and otherwise
        /// the combined result of the count, parent and only-child checks.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Begin");

            ValidationResult currentResult = ValidationResult.PASSED;
            if (!this.Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> childrenList = this.getMethod(model);
            // A null or empty list adds a not-applicable entry and stops before any tag is
            // inspected.
            if (childrenList == null || childrenList.Count() == 0)
            {
                ValidationResultObject naRes = ValidationUtilities.CreateNotApplicableEntry(this.sID, this.NotApplicableMessage);
                currentResult = ValidationResult.FAILED;
                resList.Add(naRes);
                ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // With two or more document tags, each one gets its own failed entry, so three tags
            // add three entries. All of them are still parent-checked below.
            if (childrenList.Count() > 1)
            {
                currentResult = ValidationResult.FAILED;
                foreach (ITag child in childrenList)
                {
                    ValidationResultObject r = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.FAILED_DOCUMENT_TAG_COUNT, child, "01-006");
                    r.FixObjectId = FixObjectIds.MULTIPLE_DOCUMENT_TAGS;
                    resList.Add(r);
                    currentResult = ValidationResult.FAILED;
                }
            }

            // FAILED wins over all other outcomes. Otherwise the latest USER_VERIFICATION or
            // WARNING replaces the current result, so USER_VERIFICATION followed by WARNING ends
            // as WARNING.
            foreach (ITag child in childrenList)
            {
                var res = this.Validate(child, ref resList);
                if (res == ValidationResult.FAILED)
                {
                    currentResult = ValidationResult.FAILED;
                }
                else if (res == ValidationResult.USER_VERIFICATION && currentResult != ValidationResult.FAILED)
                {
                    currentResult = ValidationResult.USER_VERIFICATION;
                }
                else if(res == ValidationResult.WARNING && currentResult != ValidationResult.FAILED)
                {
                    currentResult = ValidationResult.WARNING;
                }
            }

            // Runs only when exactly one document tag passed every earlier check.
            if (currentResult == ValidationResult.PASSED && childrenList.Count == 1)
            {
                var docTag = childrenList.FirstOrDefault() as ITag;
                // A parent with two children, such as the document tag and a sibling, makes this
                // check fail.
                if (docTag.GetParent().GetChildrenCount() != 1)
                {
                    ValidationResultObject r = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.FAILED_DOCUMENT_NOT_ONLY_CHILD, docTag, "01-006");
                    r.FixObjectId = FixObjectIds.MULTIPLE_DOCUMENT_TAGS;
                    resList.Add(r);
                    currentResult = ValidationResult.FAILED;
                }
            }

            //if everything is passed, add the passed result object
            if (currentResult == ValidationResult.PASSED)
            {
                // A passed entry is written only when no check lowered the result, so a run never
                // reports both a pass and a failure.
                ValidationResultObject r = ValidationUtilities.CreatePassedEntry(this.sID, this.PassedMessage);
                resList.Add(r);
            }


            ActionLogger.GetInstance.Log("Validation", "DocumentStructural", "Validate", "Finish");

            return currentResult;
        }
    }
}
