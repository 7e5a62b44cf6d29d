using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// This validation checks that headings are defined in the document.
    /// </summary>
    class WCAGHeadings : HeadingsAccessibilityNestingLevels {
        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize () {
            ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Initialize", "Begin");
            if (!Initialized) {
                // Runs once so the WCAG profile key is not added twice.
                base.Initialized = true;
                _id = "ACCESS_158";
                getMethod = new GetTagList (ValidationUtilities.GetHeadings);
                PassedMessage = Properties.Resources.WCAG_HEADINGS_DEFINED_PASSED;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // A document with no headings fails this check; Validate reports whatever this
                // status is set to.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_2_4,
                  TestName = Properties.Resources.WCAG_2_2_4_HEADINGS,
                  Description = Properties.Resources.WCAG_2_2_4_HEADINGS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // The helper is given the same id so its entries group under this check.
                _mixedHeadings.Initialize ();
                _mixedHeadings.sID = _id;
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Evaluate the document being passed in and reports back information gathered from the evaluated document if a nonconformance is noted.
        /// </summary>
        /// <param name="model">The document model to be evaluated.</param>
        /// <param name="resList">The data structure to hold the ValidationResultObject.</param>
        /// <returns>If the test passes, then ValidationResult.PASSED; if the element being evaluated results in a failure of the test,
        /// then ValidationResult.FAILED; if the element being evaluated results in warning that could cause failure,
        /// then ValidationResult.WARNING; if the element being evaluated requires user verification,
        /// then ValidationResult.USER_VERIFICATION; and if the test is not applicable to the context of the document,
        /// then ValidationResult.NOT_APPLICABLE.</returns>
        public override ValidationResult Validate (IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            if (!Enabled) {
                ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> headings = getMethod (model);
            // Check for no headings
            if (headings == null || headings.Count == 0) {
                ValidationResultObject entry = null;
                // Any other configured status adds no entry but is still returned.
                switch (StatusWhenNoHeadingsFound) {
                    case ValidationResult.FAILED:
                        entry = ValidationUtilities.CreateFailedEntry (sID, Properties.Resources.FAILED_NO_HEADINGS, model);
                        entry.FixObjectId = FixObjectIds.NO_HEADINGS;
                        resList.Add (entry);
                        break;
                    case ValidationResult.WARNING:
                        entry = ValidationUtilities.CreateWarningEntry (sID, Properties.Resources.FAILED_NO_HEADINGS, model);
                        entry.FixObjectId = FixObjectIds.NO_HEADINGS;
                        resList.Add (entry);
                        break;
                    case ValidationResult.NOT_APPLICABLE:
                        resList.Add (ValidationUtilities.CreateNotApplicableEntry (sID, Properties.Resources.FAILED_NO_HEADINGS));
                        break;
                    case ValidationResult.PASSED:
                        resList.Add (ValidationUtilities.CreatePassedEntry (sID, Properties.Resources.FAILED_NO_HEADINGS));
                        break;
                }

                ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Validate", "Finish");
                return StatusWhenNoHeadingsFound;
            }

            // Always true at this point, so any document with headings gets a passed entry.
            if (res == ValidationResult.PASSED) {
                resList.Add (ValidationUtilities.CreatePassedEntry (sID, PassedMessage));
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGHeadings", "Validate", "Finish");
            return res;
        }
    }
}
