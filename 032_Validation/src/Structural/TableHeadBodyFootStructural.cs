using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// THEAD, TBODY and TFOOT must sit directly under TABLE and hold only TR children.
    /// </summary>
    class TableHeadBodyFootStructural : StructuralValidatorImpl, IStructuralValidator, ITagValidator
    {
        #region IValidator Members
        protected ElementType[] _supportedElements = new[] { ElementType.THead, ElementType.TBody, ElementType.TFoot };
        protected ElementType[] allowedChildren = new[] { ElementType.TR };

        protected ElementType[] allowedParents = new []
        {
            ElementType.Table
        };

        /// <summary>
        /// Init table head, body and foot structural taggroup specific aspects
        /// </summary>
        /// <returns mm="09-004">True if initialization passed and False otherwise</returns> 
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "Initialize", "Begin");
            // Setup runs only on the first call. Later calls return true without re-adding the
            // profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_6";

                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;

                NotApplicableMessage = Validation.Properties.Resources.THEAD_FOOT_BODY_NOT_APPLICABLE ;
                PassedMessage = Validation.Properties.Resources.THEAD_FOOT_BODY_PASSED;

                getMethod = ValidationUtilities.GetTableHeadFootBody;

                // Each wrong child gets its own entry, pointing at the child, instead of one
                // summary count.
                GenerateDetailedLog = true;
                StandardProfile stp = new StandardProfile()
                {
                    StandardCategory  = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                    StandardName      = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                    CheckpointName    = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY,
                    TestName          = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_TEST,
                    Description       = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
                };

                _standardProfiles.Add( Standards.STRUCTURAL, stp );
            }
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Obtain suported tag list of current validator
        /// </summary>
        /// <returns>list of supported tags of current validator</returns>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Validate a given tag. Let ValidateChildren and ValidateParent do all job.
        /// </summary>
        /// <param name="tag">Tag that need to check.</param>
        /// <param name="resList">List result gathering.</param>
        /// <returns>PASSED or FAILED result of this validator.</returns>
        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "Validate", "Begin");
            //Determine that head, body or footer has proper parent
            ValidationResult result = ValidateParent(tag, ref resList);
            // Children are checked either way, so one pass reports every problem. The returned
            // result stays FAILED once the parent check failed.
            if (result != ValidationResult.FAILED)
            {
                //Determine that head, body or foot has proper children
                result = ValidateChildren(tag, ref resList);
            }
            else
            {
                ValidateChildren( tag, ref resList ); //parent already failed, children failures are still reported
            }
            // Stamps every entry in resList that carries this validator's id, including entries
            // from earlier tags. ToList takes a snapshot before the entries are modified.
            foreach (ValidationResultObject resobj in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
            {
                resobj.MatterhornIndex = "09-004";
            }
            ActionLogger.GetInstance.Log("Validation", "TableHeadBodyFootStructural", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Get an instance of validator Type.
        /// </summary>
        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }
        #endregion
    }
}
