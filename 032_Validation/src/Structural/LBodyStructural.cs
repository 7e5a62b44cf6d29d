/*
 * Requires a list body tag to have a list item as its direct parent. Initialize sets up the
 * collector, the messages, the ID and the standard profile, and copies the allowed parents into
 * _allowedParents. The per-tag Validate then passes each list body to the inherited
 * ValidateParent, which appends its findings to the shared result list.
 */
using CyviDor.Model;
using CyviDor.Model.Impl;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using Validation;

namespace Validation.Structural
{
    class LBodyStructural : StructuralParentValidator, IStructuralValidator
    {
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.LBody };
        /// <summary>
        /// The only parent accepted once Initialize copies it into _allowedParents.
        /// </summary>
        protected ElementType[] allowedParents = new ElementType[] { ElementType.LI };

        /// <summary>
        /// Clears Initialized so that the first Initialize call runs the setup.
        /// </summary>
        public LBodyStructural() : base()
        {
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "LBodyStructural", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "LBodyStructural", "Finish");
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "Initialize", "Begin");

            // A repeated call returns early, which keeps the profile from being added a second
            // time.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "Initialize", "Finish");
                return true;
            }


            Initialized = true;

            // The collector that gathers list body tags for a model-wide pass.
            getMethod = ValidationUtilities.GetListBodies;
            this.PassedMessage = Validation.Properties.Resources.LBODY_STRUCTURAL_PASSED;
            this.NotApplicableMessage = Validation.Properties.Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;
            this._id = "Struct_9";
            this._allowedParents = allowedParents;

            StandardProfile profile = new StandardProfile()
            {
                StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM,
                TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY_TEST,
                Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY_DESC
            };
            // This registers under the list item checkpoint name but uses the list body's own test
            // name and description.
            this._standardProfiles.Add(Standards.STRUCTURAL, profile);

            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "Initialize", "Finish");

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "GetElementSpecificName", "Finish");
            return this._supportedElements;
        }

        /// <summary>
        /// The result comes entirely from ValidateParent, which compares the tag's parent against
        /// the list item rule set up above.
        /// </summary>
        public override ValidationResult Validate(CyviDor.Model.ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "Validate", "Begin");
            ValidationResult res = ValidateParent(tag, ref resList);
            ActionLogger.GetInstance.Log("Validation", "LBodyStructural", "Validate", "Finish");
            return res;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }
    }
}
