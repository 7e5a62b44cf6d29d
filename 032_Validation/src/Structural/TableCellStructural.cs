using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Checks only that TD and TH cells sit directly under TR. Cell children are not inspected.
    /// </summary>
    class TableCellStructural : StructuralParentValidator, IStructuralValidator
    {
        #region IValidator Members
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.TD, ElementType.TH };
        protected ElementType[] allowedParents = new ElementType[] { ElementType.TR };
        public TableCellStructural()
            : base()
        {
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "TableCellStructural", "Begin");
            // Cleared so that the first Initialize call fills in the settings below.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "TableCellStructural", "Finish");
        }

        /// <summary>
        /// Init table cell structural taggroup specific aspects
        /// </summary>
        /// <returns mm="09-004">True if initialization passed and False otherwise</returns> 
        public override bool Initialize( )
        {
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "Initialize", "Begin");
            // Repeat calls return early. Adding the profile a second time under the same key would
            // otherwise collide.
            if ( Initialized )
            {
                ActionLogger.GetInstance.Log( "Validation", "TableCellStructural", "Initialize", "Finish" );
                return true;
            }

            Initialized = true;

            NotApplicableMessage = Validation.Properties.Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE ;
            PassedMessage = Validation.Properties.Resources.TABLE_CELL_STRUCTURAL_PASSED;

            getMethod = ValidationUtilities.GetTableCells;
            _id = "Struct_5";
            // The local array is copied into the base field that ValidateParent reads through
            // getAllowedParents.
            _allowedParents = allowedParents;

            StandardProfile stp = new StandardProfile()
            {
                StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL,
                TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_TEST,
                Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
            };

            _standardProfiles.Add( Standards.STRUCTURAL, stp );

            ActionLogger.GetInstance.Log( "Validation", "TableCellStructural", "Initialize", "Finish" );
            return true;
        }

        /// <summary>
        /// Obtain suported tag list of current validator
        /// </summary>
        /// <returns>list of supported tags of current validator</returns>
        public ElementType[ ] GetElementSpecificName( )
        {
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Validate a given tag. Let ValidateParent do all job.
        /// </summary>
        /// <param name="tag">Tag that need to check.</param>
        /// <param name="resList">List result gathering.</param>
        /// <returns>PASSED or FAILED result of this validator.</returns>
        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "Validate", "Begin");

            //Determine that table cell has proper parent.
            List<ValidationResultObject> tmpList = new List<ValidationResultObject>(); //always log to matterhorn validation
            // The result here can only be PASSED or FAILED.
            ValidationResult result = ValidateParent(tag, ref tmpList);
            foreach (ValidationResultObject resobj in tmpList)
            {
                resobj.MatterhornIndex = "09-004";
            }
            resList.AddRange(tmpList);
             
            ActionLogger.GetInstance.Log("Validation", "TableCellStructural", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Get an instance of validator Type.
        /// </summary>
        public override ValidatorType Type
        {
            // Reported as SHARED rather than the base STRUCTURAL type.
            get { return ValidatorType.SHARED; }
        }
        #endregion
    }
}
