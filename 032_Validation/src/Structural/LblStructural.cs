/*
 * Requires a label tag to have a list item as its direct parent. Initialize sets up the collector,
 * the messages, the ID and the allowed parents once. The per-tag Validate delegates the parent
 * comparison to the inherited ValidateParent and returns its result. Unlike the sibling
 * validators, its texts are fetched by key name through ValidationUtilities.ResManager.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using Validation;

namespace Validation.Structural
{
    class LblStructural : StructuralParentValidator, IStructuralValidator
    {
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Lbl};
        /// <summary>
        /// Copied into _allowedParents during Initialize, and only that copy is used by
        /// ValidateParent.
        /// </summary>
        protected ElementType[] allowedParents = new ElementType[] { ElementType.LI};


        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "LblStructural", "Initialize", "Begin");

            // Skips setup once it has run, so the profile is not added twice.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "LblStructural", "Initialize", "Finish");
                return true;
            }

            Initialized = true;            
            getMethod = ValidationUtilities.GetLabels;
            // The messages are looked up by string key, so a misspelled key is not caught when the
            // code compiles.
            this.PassedMessage = ValidationUtilities.ResManager.GetString("LABEL_STRUCTURAL_PASSED");
            this.NotApplicableMessage = ValidationUtilities.ResManager.GetString("LABEL_STRUCTURAL_NOT_APPLICABLE");
            this._id = "Struct_10";
            this._allowedParents = allowedParents;

            // The category and standard use typed resources, while the checkpoint, test and
            // description are fetched by key.
            StandardProfile profile = new StandardProfile()
            {
                StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName = ValidationUtilities.ResManager.GetString("STRUCTURAL_CHECKPOINT_LIST_ITEM"),
                TestName = ValidationUtilities.ResManager.GetString("STRUCTURAL_CHECKPOINT_LABEL_TEST"),
                Description = ValidationUtilities.ResManager.GetString("STRUCTURAL_CHECKPOINT_LABEL_DESC")
            };
            this._standardProfiles.Add(Standards.STRUCTURAL, profile);

            ActionLogger.GetInstance.Log("Validation", "LblStructural", "Initialize", "Finish");

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "LblStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "LblStructural", "GetElementSpecificName", "Finish");
            return this._supportedElements;
        }

        /// <summary>
        /// Returns the outcome of ValidateParent unchanged, after that call has added any findings
        /// to resList.
        /// </summary>
        public override ValidationResult Validate(CyviDor.Model.ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "LblStructural", "Validate", "Begin");
            ValidationResult res = ValidateParent(tag, ref resList);
            ActionLogger.GetInstance.Log("Validation", "LblStructural", "Validate", "Finish");

            return res;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }
    }
}
