/*
 * Reports table cells that hold no basic elements, at the severity chosen in TreatFoundElementsAs.
 * Initialize must run first: it sets the id, the element source (getMethod, here the table-cell
 * getter), the default FAILED severity and the messages, and registers the OBNERIA profile once.
 * Validate asks getMethod for the cells. It returns NOT_APPLICABLE with a single entry when there
 * are none or the user chose that severity; otherwise it adds one entry per blank cell at the
 * chosen severity. A single passed entry is appended only when the final result is still PASSED.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// This validator implements the test entitled "Blank Cells".
    /// Reports table cells that contain no basic elements.
    /// </summary>
    class OBNERIABlankCells : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Instance Variables
        private ElementType[] _supportedElements = new ElementType[] { ElementType.TD, ElementType.TH };
        #region User Selectable Properties
        /// <summary>
        /// Determines what state validation should be placed in if a blank cell is found.  If the user sets it to Not Applicable,
        /// the result is reported as not applicable and the custom message is added to that entry.
        /// </summary>
        public ValidationResult TreatFoundElementsAs
        {
            // The value is kept in the base property bag under TREAT_EMPTY_CELLS_AS, and the cast
            // expects a ValidationResult there, which Initialize provides by storing FAILED.
            get { return (ValidationResult)GetProperty("TREAT_EMPTY_CELLS_AS"); }
            set { SetProperty("TREAT_EMPTY_CELLS_AS", value); }
        }

        /// <summary>
        /// Setting for inserting custom text into the Validation Description
        /// </summary>
        public string CustomMessage { get { return (string)GetProperty("CUSTOM_COMMENT"); } set { SetProperty("CUSTOM_COMMENT", value); } }
        #endregion
        /// <summary>
        /// Used as the text of every blank-cell entry, whatever severity is chosen; subclasses set
        /// their own text in their Initialize.
        /// </summary>
        protected string FailureMessage = string.Empty;
        #endregion
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Initialize", "Begin");
            // The guard makes setup run once, so the profile is registered a single time and later
            // calls do not reset user-chosen values such as TreatFoundElementsAs and
            // CustomMessage.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_90";
                getMethod = ValidationUtilities.GetTableCells;
                TreatFoundElementsAs = ValidationResult.FAILED;
                CustomMessage = string.Empty;
                NotApplicableMessage = Properties.Resources.EMPTY_CELL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.EMPTY_CELL_PASSED;
                FailureMessage = Properties.Resources.EMPTY_CELL_MESSAGE;
                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA,
                    CheckpointName = Properties.Resources.OBNERIA_5_LISTS_AND_TABLES,
                    TestName = Properties.Resources.OBNERIA_5_3_BLANK_CELLS,
                    Description = Properties.Resources.OBNERIA_5_3_BLANK_CELLS_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            #region setup
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            ValidationResultObject entry;
            // Despite the variable name, these are whatever getMethod returns: table cells here,
            // or the elements a subclass's getter yields.
            List<IModelElement> documentHeadings = getMethod(model);
            // document is not tagged or does not contain any of the required type

            if (!(documentHeadings.Any()) || TreatFoundElementsAs == ValidationResult.NOT_APPLICABLE)
            {
                // This branch is reached either because no cells exist or because the user mapped
                // found cells to NOT_APPLICABLE, and one entry stands for the whole document in
                // both cases. The entry is added before its comment is set, which still works
                // because it is a reference type, and the custom comment is only attached when
                // cells exist.
                entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);
                //Put in every non-applicable instance the User's custom message, to be implicit.
                if (documentHeadings.Any() && !string.IsNullOrWhiteSpace(CustomMessage))
                    entry.Comment = CustomMessage;
                ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            #endregion

            foreach (var element in documentHeadings)
            {
                // A cell is reported only when this check finds no basic elements in it; cells
                // that have content produce no entry at all.
                if (!ValidationUtilities.TagContainsBasicElements(element as IModelElementContainer, true))
                {
                    ValidationResultObject failEntry = null;
                    // Every blank cell gets the same severity, so once any blank cell is seen the
                    // result ends equal to TreatFoundElementsAs; for example, WARNING with two
                    // blank cells gives two warning entries and returns WARNING.
                    switch (TreatFoundElementsAs)
                    {
                        case ValidationResult.FAILED:
                            //found an element, fail entry
                            failEntry = ValidationUtilities.CreateFailedEntry(sID, FailureMessage, element);
                            result = ValidationResult.FAILED;
                            break;
                        case ValidationResult.WARNING:
                            failEntry = ValidationUtilities.CreateWarningEntry(sID, FailureMessage, element);
                            result = ValidationResult.WARNING;
                            break;
                        case ValidationResult.USER_VERIFICATION:
                            failEntry = ValidationUtilities.CreateUserVerifyEntry(sID, FailureMessage, element);
                            result = ValidationResult.USER_VERIFICATION;
                            break;
                        case ValidationResult.PASSED:
                            // This entry carries the failure text but no element, and result stays
                            // PASSED, so the closing passed entry below is added as well.
                            failEntry = ValidationUtilities.CreatePassedEntry(sID, FailureMessage);
                            result = ValidationResult.PASSED;
                            break;
                        case ValidationResult.SKIPPED:
                            //Note: A Warning is reported so that the entry will show up in the Validation Results Listing, but will be an "Information"
                            failEntry = ValidationUtilities.CreateWarningEntry(sID, FailureMessage, element);
                            // Overwriting Result after creation keeps the element link that the
                            // warning entry was built with while marking it SKIPPED.
                            failEntry.Result = ValidationResult.SKIPPED;
                            result = ValidationResult.SKIPPED;
                            break;
                        // Any other severity adds no entry for the cell and leaves result
                        // unchanged.
                        default:
                            break;
                    }
                    if (failEntry != null)
                    {
                        // A non-blank custom message replaces the comment on every reported cell.
                        if (!string.IsNullOrWhiteSpace(CustomMessage))
                            failEntry.Comment = CustomMessage;
                        resList.Add(failEntry);
                    }
                }
            }
 
            // This holds when no blank cell was found or when the user chose PASSED as the
            // severity.
            if (result == ValidationResult.PASSED)
            {
                // passed entry
                ValidationResultObject passEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(passEntry);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCells", "Validate", "Finish");
            return result;
        }
    }
}
