/*
 * Checks that each table row sits under a Table, THead, TBody or TFoot and holds only TH and TD
 * cells. Initialize runs its setup once, wiring in the row finder, the allowed parent and child
 * types and the detailed-logging flag. It must run before validation, because the base checks read
 * those fields. The base Validate(IModel) fetches rows through getMethod and calls Validate(ITag)
 * for each one. That method runs the parent check and then the children check, and stamps its own
 * result entries with MatterhornIndex "09-004".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    class TableRowStructural : StructuralValidatorImpl, IStructuralValidator
    {
        #region IValidator Members
        protected ElementType[] _supportedElements = new[] { ElementType.TR };
        protected ElementType[] allowedChildren = new[] { ElementType.TH, ElementType.TD };
        /// <summary>
        /// Table is listed along with the three section types, so a row placed directly under a
        /// table also passes.
        /// </summary>
        protected ElementType[] allowedParents = new [] {
                ElementType.Table, ElementType.THead,
                    ElementType.TBody, ElementType.TFoot
        };

        /// <summary>
        /// Init tabel share structural taggroup specific aspects
        /// </summary>
        /// <returns mm="09-004">True if initialization passed and False otherwise</returns> 
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "Initialize", "Begin");
            // Repeated calls return here early, so the STRUCTURAL profile is added only once.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            PassedMessage = Validation.Properties.Resources.TABLE_ROW_STRUCTURAL_PASSED ;
            NotApplicableMessage = Validation.Properties.Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE ;
            getMethod = ValidationUtilities.GetTableRows;
            _id = "Struct_3";

            // Copies the type lists into the base fields that ValidateChildren and
            // getAllowedParents read.
            _allowedChildren = allowedChildren;
            _allowedParents = allowedParents;
            // With detailed logging, ValidateChildren adds one failed entry per wrong child
            // instead of a single entry with the count.
            GenerateDetailedLog = true;

            StandardProfile stp = new StandardProfile
            {
                StandardCategory  = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName      = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName    = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
                TestName          = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_TEST,
                Description       = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
            };

            _standardProfiles.Add( Standards.STRUCTURAL, stp );


            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Obtain suported tag list of current validator
        /// </summary>
        /// <returns>list of supported tags of current validator</returns>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "GetElementSpecificName", "Finish");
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
            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "Validate", "Begin");
            // The parent result is checked first. If the parent fails, children are still checked
            // so their entries are reported, but the return stays FAILED. If the parent passes, a
            // wrong child turns the result FAILED.
            ValidationResult result = ValidateParent(tag, ref resList);
            if (result != ValidationResult.FAILED)
            {
                result = ValidateChildren(tag, ref resList);
            }
            else
            {
                ValidateChildren(tag, ref resList);
            }

            // resList builds up across rows, so entries from earlier rows with this sID are
            // stamped again with the same value.
            foreach (ValidationResultObject resobj in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID))
            {
                resobj.MatterhornIndex = "09-004";
            }
            ActionLogger.GetInstance.Log("Validation", "TableRowStructural", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Get an instance of validator Type.
        /// </summary>
        public override ValidatorType Type
        {
            // Overrides the base STRUCTURAL type.
            get { return ValidatorType.SHARED; }
        }
        #endregion
    }
}
