/*
 * Checks that each table has a single, well-placed caption with text, and optionally a summary.
 * Initialize sets the defaults: no summary check, and missing caption or summary reported as
 * USER_VERIFICATION. Validate walks every table. A missing caption is reported at the configured
 * severity. Two or more captions, a misplaced caption or a caption with no text always fail. Each
 * table's results are merged into one overall result, ranked from FAILED down through WARNING and
 * USER_VERIFICATION to PASSED. A passed entry is written only when no table raised anything.
 */
using LoggerLibrary;
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;

namespace Validation.Accessibility
{
	/// <summary>
	/// The two options below are stored through the base class's property store, so callers can
	/// change them after Initialize.
	/// </summary>
	public class OBNERIATablesDescribedAndLabeled : AccessibilityValidatorImpl
	{
        #region Public Properties

        /// <summary>
        /// Gets/Sets value of CheckForTableSummary
        /// </summary>
        public bool CheckForTableSummary
        {
            // Read back from the property store under this key; Initialize stores false, so the
            // summary check is off unless a caller turns it on.
            get { return (bool)GetProperty("CHECK_FOR_TABLE_SUMMARY"); }
            set { SetProperty("CHECK_FOR_TABLE_SUMMARY", value); }
        }

        /// <summary>
        /// Gets/Sets value for TreatMissingCaptionOrSummaryAs
        /// </summary>
        public ValidationResult TreatMissingCaptionOrSummaryAs
        {
            // Only FAILED, WARNING and USER_VERIFICATION produce entries; any other value means a
            // missing caption or summary is silently accepted.
            get { return (ValidationResult)GetProperty("TREAT_MISSING_CAPTIONS_AS"); }
            set { SetProperty("TREAT_MISSING_CAPTIONS_AS", value); }
        }

        #endregion Public Properties

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

			// Initialize returns early once Initialized is set, so these defaults are written only
			// on the first call and do not overwrite values a caller set later.
			_id = "ACCESS_94";

            // setup configurable parameters
            CheckForTableSummary = false;
            // By default a missing caption or summary asks for user review rather than failing.
            TreatMissingCaptionOrSummaryAs = ValidationResult.USER_VERIFICATION;

			// set this validator to check /Table tags
			getMethod = ValidationUtilities.GetTables;

			PassedMessage = Validation.Properties.Resources.OBNERIA_TABLE_LABELS_PASSED;
			NotApplicableMessage = Validation.Properties.Resources.OBNERIA_TABLE_LABELS_NOT_APPLICABLE;

            //Standard Profile
            StandardProfile aStandardProfile = new StandardProfile();
            aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
            aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_5_LISTS_AND_TABLES;
            aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_5_11_TABLE_LABELS;
            aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_5_11_TABLE_LABELS_DESC;

            //Add this to the collection of standard profiles. This is important.
            _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Initialize", "Finish");
            return true;
		}

        /// <summary>
        /// Method used to validate the /Table Summary matches the params set in this class
        /// </summary>
        /// <param name="table">/Table tag to be check</param>
        /// <param name="resList">Reference to a List of ValidationResultObjects</param>
        /// <returns>The result set by TreatMissingCaptionOrSummaryAs if the /Table is missing a summary, otherwise ValidationResult.PASSED.</returns>
        protected ValidationResult ValidateSummary(ITag table, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "ValidateSummary", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            // If the table has no table-specific extended attributes, the summary is treated as
            // empty, so it is reported as missing.
            var tblXattr = table.GetExtendedAttributes() as ITableTagExtendedAttributes;
            if (string.IsNullOrEmpty(tblXattr != null ? tblXattr.GetSummary() : string.Empty))
            {
                ValidationResultObject vroTbl = null;

                // Example: with WARNING configured, a table with no summary adds one warning entry
                // and returns WARNING; with PASSED configured, nothing is added and PASSED is
                // returned.
                switch (TreatMissingCaptionOrSummaryAs)
                {
                    case ValidationResult.FAILED:
                        vroTbl = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.MISSING_SUMMARY, table);
                        res = ValidationResult.FAILED;
                        break;
                    case ValidationResult.WARNING:
                        vroTbl = ValidationUtilities.CreateWarningEntry(sID, Validation.Properties.Resources.MISSING_SUMMARY, table);
                        res = ValidationResult.WARNING;
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        vroTbl = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.MISSING_SUMMARY, table);
                        res = ValidationResult.USER_VERIFICATION;
                        break;
                    default:
                        break;
                }

                if (vroTbl != null)
                {
                    resList.Add(vroTbl);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "ValidateSummary", "Finish");
            return res;
        }

        /// <summary>
        /// Requires Initialize first, both for getMethod and for the option values read through the
        /// property store.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Validate", "Begin");
            // Default case
            ValidationResult vr = ValidationResult.PASSED;

			if(!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

			List<IModelElement> lTables = getMethod(model);

			if(!lTables.Any())
            {
                var aNotApplicableResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(aNotApplicableResultObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

			// Each element returned by getMethod is cast to ITag, so the tag list must hold ITag
			// elements.
			foreach(ITag table in lTables)
			{
				List<IModelElement> lCaptions = ValidationUtilities.GetElementsOfType(table, ElementType.Caption, false);

				// A table with no caption is the only case whose severity follows
				// TreatMissingCaptionOrSummaryAs.
				if(lCaptions.Count == 0)
				{
					ValidationResultObject vroTbl = null;

					// Each case raises vr only if it is not already more severe. Example: table 1
					// fails, then table 2 lacks a caption under WARNING, and vr stays FAILED.
					switch(TreatMissingCaptionOrSummaryAs)
					{
						case ValidationResult.FAILED:
							vroTbl = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.MISSING_CAPTION, table);
							vr = ValidationResult.FAILED;
							break;
						case ValidationResult.WARNING:
							vroTbl = ValidationUtilities.CreateWarningEntry(sID, Validation.Properties.Resources.MISSING_CAPTION, table);
							if(vr != ValidationResult.FAILED) vr = ValidationResult.WARNING;
							break;
						case ValidationResult.USER_VERIFICATION:
							vroTbl = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.MISSING_CAPTION, table);
							if(vr != ValidationResult.FAILED && vr != ValidationResult.WARNING) vr = ValidationResult.USER_VERIFICATION;
							break;
						default:
							break;
					}

					if(vroTbl != null)
						resList.Add(vroTbl);
				}
				else if(lCaptions.Count > 1)
				{
					// One table only has one caption
					ValidationResultObject vroTbl = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.MORE_THAN_ONE_CAPTION, (IModelElement)model);
					// This entry is created against the whole model and lists every caption as an
					// element with an issue, so one entry covers all the extra captions of this
					// table.
					foreach(IModelElement caption in lCaptions)
					{
						vroTbl.AddElementWithIssue(caption);
					}
					resList.Add(vroTbl);
					vr = ValidationResult.FAILED;
				}
				else
				{
					// Exactly one caption exists here, and it must be a direct child of this
					// table, placed first or last among its children.
					ITag caption = lCaptions.First() as ITag;
					// Example: for a table with 5 children, caption index 0 or 4 is accepted and
					// index 2 fails; a caption whose parent is some other element fails whatever
					// its index is.
					if(caption.GetParent() != table || (table.GetChildElementIndex(caption) != 0 && table.GetChildElementIndex(caption) != table.GetChildrenCount() - 1))
					{
						// The parent of the caption must be this table, and the caption must be the first or last element of the table
						ValidationResultObject vroCap = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.INVALID_CAPTION, caption);
						resList.Add(vroCap);
						vr = ValidationResult.FAILED;
					}
					// This check runs even when the position check failed, so one caption can add
					// two failed entries.
					if(string.IsNullOrWhiteSpace(ValidationUtilities.GetTextInTag(caption, true, true)))
					{
						//The caption must have textual content
						ValidationResultObject vroCap = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.INVALID_CAPTION_CONTENTS, caption);
						resList.Add(vroCap);
						vr = ValidationResult.FAILED;
					}
				}

                // Have to check table summary if that property is set
                if (CheckForTableSummary)
                {
                    // The summary check runs for every table, whatever the caption outcome, and
                    // may add its own entry.
                    ValidationResult resSummary = ValidateSummary(table, ref resList);

                    // The summary result is merged with the same ranking, so a summary can raise
                    // vr but never lower it.
                    if (resSummary == ValidationResult.FAILED) { vr = ValidationResult.FAILED; }
                    else if (vr != ValidationResult.FAILED && resSummary == ValidationResult.WARNING) { vr = ValidationResult.WARNING; }
                    else if (vr != ValidationResult.FAILED && vr != ValidationResult.WARNING && resSummary == ValidationResult.USER_VERIFICATION) { vr = ValidationResult.USER_VERIFICATION; }
                }
			}

			// Only need to add Passed messages, Failed/UserVerify/Warning messages already written
			if(vr == ValidationResult.PASSED)
				resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));

            // vr is the most severe result found across all tables, or PASSED when every table was
            // clean.
            ActionLogger.GetInstance.Log("Validation", "OBNERIATablesDescribedAndLabeled", "Validate", "Finish");
            return vr;
		}
		#endregion IValidator Implementation
    }
}
