using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
namespace Validation.Accessibility
{
    /// <summary>
    ///  Represents the 'scope' accessibility
    /// </summary>
    class THAccessibilityScope : AccessibilityValidatorImpl,
                                IAccessibilityValidator,
                                ITagValidator
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="THAccessibilityScope"/>
        /// <para>Load all necessary items</para>
        /// </summary>
        public THAccessibilityScope()
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "THAccessibilityScope", "Begin");
            
            Initialized = false;
            
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "THAccessibilityScope", "Finish");
        }
        #endregion

        #region fields

        /// <summary>
        /// currentTable and currentUtilities cache the last table seen, so consecutive header cells
        /// of the same table reuse one TableUtilities instead of rebuilding it per cell.
        /// </summary>
        protected ITag currentTable = null;
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.TH };


        protected TableUtilities currentUtilities;
        /// <summary>
        /// Only these exact spellings count as a declared scope; the comparison is case-sensitive,
        /// so "column" is treated as missing.
        /// </summary>
        string[] _scopeValues =
            new string[] { "Both", "Column", "Row" };

        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets how the missing 'scope' check should be treated
        /// </summary>
        public ValidationResult TreatMissingScopeAs
        {
            get { return (ValidationResult)GetProperty("TREAT_MISSING_SCOPE_AS"); }
            set { SetProperty("TREAT_MISSING_SCOPE_AS", value); }
        }
        #endregion
        #region Initialization
        /// <summary>
        ///  Intiialize this <see cref="IAccessibilityValidator"/>
        /// </summary>
        /// <returns>True for success</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Initialize", "Begin");
            
            if (Initialized == false)
            {
                Initialized = true;
                // Set the validator name
                _id = "ACCESS_11";
                //set the method what to do to a node
                getMethod = new GetTagList(ValidationUtilities.GetTableHeaders);
                // set the messages displayed for each result
                PassedMessage =
                   Properties.Resources.PASSED_SCOPE;
                NotApplicableMessage =
                    Properties.Resources.NOT_APPLICABLE_SCOPE;
                // Default severity for a missing or unrecognised scope; Validate returns this
                // value as its result, so changing it changes the reported outcome too.
                TreatMissingScopeAs = ValidationResult.FAILED;

                // Setup standards information
                StandardProfile s508StandardValues = new StandardProfile();
                s508StandardValues.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                s508StandardValues.StandardName = Properties.Resources.S508;
                s508StandardValues.CheckpointName = Properties.Resources.S508_G_AND_H;
                s508StandardValues.TestName = Properties.Resources.S508_G_AND_H_SCOPE;
                s508StandardValues.Description = Properties.Resources.S508_G_AND_H_SCOPE_DESC;
                _standardProfiles.Add(Validation.Standards.S508, s508StandardValues);
            }
            // All is well that ends well
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Initialize", "Finish");
            return true;
        }
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "GetElementSpecificName", "Begin");
            
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        #endregion

        #region validation
        /// <summary>
        /// Checks if a <see cref="IModelElement"/> passes the necessary scope accessibility test
        /// </summary>
        /// <param name="tag">A <see cref="IModelElement"/> which <see cref="ElementType"/> is <see cref="ITag"/></param>
        /// <param name="resList">Association between validationresults and model.</param>
        /// <returns>The result of this test</returns>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Validate", "Begin");
            
            ValidationResult retVal = Validate((ITag)tag, ref resList);
            
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Validate", "Finish");
            return retVal;
        }
        /// <summary>
        /// Iterate up the element tree until the first parent that is a Table
        /// </summary>
        /// <param name="th">The cell to start at</param>
        protected ITag GetParentTable(ITag th)
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "GetParentTable", "Begin");
            
            IModelElement parent = th.GetParent();
            // We have to account for grouping element types
            while (
                      parent.GetElementType() != ElementType.Table &&
                      parent.GetElementType() != ElementType.Tags
                )
            {
                parent = parent.GetParent();
            }
            // A cell with no table above it reaches the structure root and yields null, which
            // leaves the computed scope empty in Validate.
            if (parent.GetElementType() != ElementType.Tags)
            {
                ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "GetParentTable", "Finish");
                return parent as ITag;
            }
            else
            {
                ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "GetParentTable", "Finish");
                return null;
            }
        }
        /// <summary>
        /// Checks if a <see cref="ITag"/> passes the necessary accessibility test
        /// </summary>
        /// <param name="tag">A <see cref="ITag"/> who's <see cref="ElementType"/> is <see cref="ElementType.TH"/></param>
        /// <param name="resList">Association between validationresults and model.</param>
        /// <returns>The result of this test</returns>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Validate", "Begin");
            
            ITag table = GetParentTable(tag);
            string computedScope = string.Empty;
            if (table != null)
            {
                TableUtilities util = null;
                // The cache compares by reference, so only back-to-back cells of the same table
                // object reuse the utilities.
                if (table == currentTable)
                {
                    util = currentUtilities;
                }
                else
                {
                    currentTable = table;
                    util = new TableUtilities(table);
                    currentUtilities = util;
                }
                //Compute Index for cell
                int[] index = util.GetIndexForCell(tag);
                if (index != null)
                {
                    // index[0] and index[1] are the two cell coordinates. A cell at 0,0 heads both
                    // its row and its column, a cell at 0,5 gives "Column", and one at 4,0 gives
                    // "Row". Any other position leaves the suggestion empty.
                    if (index[0] == 0 && index[1] == 0)
                    {
                        computedScope = "Both"; // Column and Row
                    }
                    else if (index[0] == 0)
                    {
                        computedScope = "Column";
                    }
                    else if (index[1] == 0)
                    {
                        computedScope = "Row";
                    }
                }
            }

            // Get the scope from the attributes
            string scopeVal = ((ITableHeaderCellTagExtendedAttributes)tag.GetExtendedAttributes()).GetScope();
            // A scope that is present but not one of the three accepted values is treated the same
            // as a missing one.
            if (string.IsNullOrEmpty(scopeVal) || _scopeValues.Contains(scopeVal) == false)
            {
                ValidationResultObject entry = null;
                // Only FAILED, WARNING and USER_VERIFICATION create an entry. Any other setting
                // adds nothing but is still returned as the result.
                switch (TreatMissingScopeAs)
                {
                    case ValidationResult.FAILED:
                        entry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_SCOPE_UNSPECIFIED, tag);

                        break;
                    case ValidationResult.WARNING:
                        entry = ValidationUtilities.CreateWarningEntry(sID, Properties.Resources.FAILED_SCOPE_UNSPECIFIED, tag);
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        entry = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.FAILED_SCOPE_UNSPECIFIED, tag);
                        break;
                }
                if (entry != null)
                {
                    // Used to automatically fix scope if missing
                    entry.FixObjectId = FixObjectIds.TABLE_HEADER_MISSING_SCOPE;
                    // The position-based suggestion goes to the fixer; it is empty when there is
                    // no table or the cell is not in the first row or column.
                    entry.AdditionalInfo = computedScope;

                    resList.Add(entry);
                }
                ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Validate", "Finish");
                return TreatMissingScopeAs;
            }

            ActionLogger.GetInstance.Log("Validation", "THAccessibilityScope", "Validate", "Finish");
            return ValidationResult.PASSED;
        }

        #endregion

    }
}
