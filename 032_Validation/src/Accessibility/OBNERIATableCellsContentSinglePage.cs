/*
 * Checks ACCESS_91 under OBNERIA by reporting each TD or TH cell whose content lies on more than
 * one page. TreatFoundElementsAs sets how a split cell is reported (FAILED by default), and a
 * non-blank CustomMessage replaces the page list in each entry's comment. Both options live in the
 * validator's property bag, and Initialize gives them their defaults. If no cell is split, a
 * single passed entry is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CyviDor.Model;

namespace Validation.Accessibility {

    /// <summary>
    /// Implementation of ACCESS_91: OBNERIA Table Cells Content Single Page
    /// </summary>
    internal class OBNERIATableCellsContentSinglePage : AccessibilityValidatorImpl, IAccessibilityValidator {

        private ElementType[] _supportedElements = { ElementType.TD, ElementType.TH };

        /// <summary>
        /// Contains the ValidationResult to apply if TDs split across multiple pages is found.
        ///   i.e. You can default to NA if it shouldn't be checked
        /// </summary>
        public ValidationResult TreatFoundElementsAs {
            // Read from the property bag. NOT_APPLICABLE makes Validate skip the cell scan
            // entirely, while FAILED, WARNING or USER_VERIFICATION choose the entry type used for
            // split cells.
            get {
                return (ValidationResult)GetProperty("TREAT_CELLS_MULTI_PAGE_AS");
            }
            set {
                SetProperty("TREAT_CELLS_MULTI_PAGE_AS", value);
            }
        }

        /// <summary>
        /// Contains a custom message for some situations
        /// </summary>
        public string CustomMessage {
            // An empty or whitespace value means there is no custom text; Initialize sets it to
            // String.Empty.
            get {
                return (string)GetProperty("CUSTOM_COMMENT");
            }
            set {
                SetProperty("CUSTOM_COMMENT", value);
            }
        }

        /// <summary>
        /// Initialize the OBNERIATableCellsContentSinglePage validator
        /// </summary>
        public override bool Initialize() {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_91";
                // Cells come from ValidationUtilities.GetTableCells.
                getMethod = ValidationUtilities.GetTableCells;
                TreatFoundElementsAs = ValidationResult.FAILED;
                CustomMessage = String.Empty;
                NotApplicableMessage = Properties.Resources.EMPTY_CELL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.CELLS_MULTI_PAGE_PASSED;

                StandardProfile standardProfile = new StandardProfile {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA,
                    CheckpointName = Properties.Resources.OBNERIA_5_LISTS_AND_TABLES,
                    TestName = Properties.Resources.OBNERIA_5_8_CELLS_SPLIT,
                    Description = Properties.Resources.OBNERIA_5_8_CELLS_SPLIT_DESC
            };
                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// This method validates table cells that did not flow in the reading order of the page
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Validate", "Begin");
            ValidationResult valResult = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds no entry.
            if (!Enabled) {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Get all cells
            List<IModelElement> cells = getMethod.Invoke(model);

            // Any cells?
            if (!cells.Any() || TreatFoundElementsAs == ValidationResult.NOT_APPLICABLE) {
                // This branch covers both an empty cell list and TreatFoundElementsAs set to
                // NOT_APPLICABLE. A non-blank CustomMessage becomes the entry's comment.
                ValidationResultObject temp = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(temp);
                if (!string.IsNullOrWhiteSpace(CustomMessage))
                {
                    // Setting the comment after Add still changes the entry in the list, because
                    // ValidationResultObject is a reference type.
                    temp.Comment = CustomMessage;
                }

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Check if cells flow correctly
            foreach (IModelElement element in cells) {
                List<int> pageNumbers = ValidationUtilities.GetPageNumbersInTag(element as ITag);
                // A cell on a single page, or with no page numbers, is not reported.
                if (pageNumbers.Count > 1) {
                    ValidationResultObject resultObject = null;
                    // Any setting other than these three cases, such as PASSED, leaves
                    // resultObject null. In that case split cells produce no entry and the result
                    // stays PASSED.
                    switch (TreatFoundElementsAs) {
                        case ValidationResult.FAILED:
                            resultObject = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.CELLS_SPLIT_ACROSS_PAGES_MESAGE, element);
                            // The setting does not change during the loop, so every split cell
                            // sets the same result. The result therefore ends as the chosen kind
                            // whenever at least one split cell is found.
                            valResult = ValidationResult.FAILED;
                            break;
                        case ValidationResult.WARNING:
                            resultObject = ValidationUtilities.CreateWarningEntry(sID, Properties.Resources.CELLS_SPLIT_ACROSS_PAGES_MESAGE, element);
                            valResult = ValidationResult.WARNING;
                            break;
                        case ValidationResult.USER_VERIFICATION:
                            resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.CELLS_SPLIT_ACROSS_PAGES_MESAGE, element);
                            valResult = ValidationResult.USER_VERIFICATION;
                            break;
                    }

                    if (resultObject != null) {
                        if (!string.IsNullOrWhiteSpace(CustomMessage)) {
                            resultObject.Comment = CustomMessage;
                        } else {
                            // Without a custom message, the comment lists the pages with each
                            // number shifted up by one. For example, page numbers [2, 3] appear as
                            // "3, 4" after the PAGE_NUMBERS text.
                            resultObject.Comment = Properties.Resources.PAGE_NUMBERS + " ";
                            StringBuilder strBuilder = new StringBuilder();
                            foreach (int pageNumber in pageNumbers) {
                                strBuilder.AppendFormat("{0}, ", pageNumber + 1);
                            }

                            string result = strBuilder.ToString();
                            // Strips the trailing ", " left by the last AppendFormat; for example,
                            // "3, 4, " becomes "3, 4".
                            if (result.EndsWith(", ")) result =result.Substring(0, result.LastIndexOf(", "));
                                resultObject.Comment += result;
                        }

                        resList.Add(resultObject);
                    }
                }
            }

            // The passed entry is added only when no split cell changed the result.
            if (valResult == ValidationResult.PASSED) {
                ValidationResultObject resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIATableCellsContentSinglePage", "Validate", "Finish");
            return valResult;
        }
    }

}
