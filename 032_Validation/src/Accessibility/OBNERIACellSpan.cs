/*
 * Flags tables whose cells span more than one row or column for user verification. The model-level
 * Validate gets the tables through getMethod, which Initialize sets to
 * ValidationUtilities.GetTables, and reports NOT_APPLICABLE when there are none; otherwise it
 * calls the per-table Validate for each one. That overload adds exactly one user-verification
 * entry per table: either one tied to the table saying no spanning cells exist, or one with no
 * element to which every spanning cell is attached. The model-level result is USER_VERIFICATION
 * whenever at least one table exists.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class OBNERIACellSpan : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {
        #region Inner types
        private ElementType[] _supportedElements = new ElementType[] { ElementType.TD, ElementType.TH };
        #endregion

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_185";
                getMethod = ValidationUtilities.GetTables;
                NotApplicableMessage = Properties.Resources.OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE;
                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_E,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_E5,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_E5_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Appends to resList and returns nothing; callers read the outcome from the entries it
        /// adds.
        /// </summary>
        public void Validate(ITag table, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Begin");
            // Get all cells in the table
            var cells = ValidationUtilities.GetElementsOfType(table, _supportedElements).Cast<ITag>()
                            .Where(cell => ((cell.GetExtendedAttributes() as ITableCellTagExtendedAttributes).GetRowSpan()) > 1 ||
                                (cell.GetExtendedAttributes() as ITableCellTagExtendedAttributes).GetColumnSpan() > 1);
            // cells is a deferred query, so this Any and the loop below each evaluate it and call
            // GetExtendedAttributes again. A cell counts when either span exceeds 1: rowspan 2
            // with colspan 1 is included, while rowspan 1 with colspan 1 is not.
            if (!cells.Any())
            {
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.OBNERIA_USER_VERIFY_CELL_SPAN_NONE, table);
                resList.Add(entry);
                ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Finish");
                return;
            }
            // Passing null as the element makes one entry for the whole table, and each spanning
            // cell is then attached to it.
            ValidationResultObject userVerificationEntry = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.OBNERIA_USER_VERIFY_CELL_SPAN, null);
            resList.Add(userVerificationEntry);

            foreach (ITag cell in cells)
            {
                userVerificationEntry.AddElementWithIssue(cell);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Finish");
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Begin");
            // The method never returns PASSED or FAILED here: the span layout is left for a person
            // to judge.
            ValidationResult result = ValidationResult.USER_VERIFICATION;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> tables = getMethod(model);
            // document is not tagged or does not contain a table
            if (!(tables.Any()))
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The foreach casts each element returned by GetTables to ITag.
            foreach (ITag tag in tables)
            {
                Validate(tag, ref resList);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIACellSpan", "Validate", "Finish");
            return result;
        }
    }
}
