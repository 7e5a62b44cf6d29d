/*
 * Checks each table tag for a summary in its extended attributes and reports the result under the
 * PDF/UA-1 profile. Two settings steer the outcome; both are stored through SetProperty and given
 * defaults in Initialize. TreatMissingSummaryAs picks the status and the entry kind when the
 * summary is empty. RequireUserVerifyForSummary decides whether a summary that is present needs
 * user confirmation. Validate(IModelElement) forwards to Validate(ITag), which adds at most one
 * entry per table, and Initialize registers GetTables as the gathering method and must run first.
 */
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class TableAccessibilitySummary : AccessibilityValidatorImpl, ITagValidator
	{
        /// <summary>
        /// Returned unchanged by GetElementSpecificName and lists only Table.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Table };

        

        public TableAccessibilitySummary() : base()
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "TableAccessibilitySummary", "Begin");
			Initialized = false;
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "TableAccessibilitySummary", "Finish");
		}

        /// <summary>
        /// The status returned for a table with no summary. It also picks which kind of entry is
        /// added.
        /// </summary>
        public ValidationResult TreatMissingSummaryAs
        {
            get
            {
                // Unboxes the stored value, so it must hold a ValidationResult; Initialize stores
                // WARNING.
                return (ValidationResult)GetProperty("TREAT_MISSING_SUMMARY_AS");
            }
            set
            {
                SetProperty("TREAT_MISSING_SUMMARY_AS", value);
            }
        }

        /// <summary>
        /// When true, a table with a summary yields USER_VERIFICATION and shows the summary text.
        /// When false, such a table passes with no entry.
        /// </summary>
        public bool RequireUserVerifyForSummary
        {
            get
            {
                return (bool)GetProperty("REQUIRE_VERIFY_FOR_SUMMARY");
            }
            set
            {
                SetProperty("REQUIRE_VERIFY_FOR_SUMMARY", value);
            }
        }

        /// <summary>
        /// Defines the standard profiles
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Initialize", "Begin");

			// The guard keeps a second call from resetting both settings to their defaults or
			// adding the PDF_UA_1 profile again.
			if (!Initialized)
			{
                Initialized = true;

                _id = "ACCESS_12";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.PASSED_SUMMARY;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_SUMMARY;
                // By default a missing summary is a warning, and a summary that is present must be
                // verified by the user.
                TreatMissingSummaryAs = ValidationResult.WARNING;
                RequireUserVerifyForSummary = true;
	
                // the PDF_UA standard profile definition
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Properties.Resources.PDF_UA_7_5_TABLES;
                profile.TestName = Properties.Resources.PDF_UA_7_5_TABLE_SUMMARY;
                profile.Description = Properties.Resources.PDF_UA_7_5_TABLE_SUMMARY_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }

			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Initialize", "Finish");
			return true;
        }

        public ElementType[] GetElementSpecificName()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "GetElementSpecificName", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "GetElementSpecificName", "Finish");

			return _supportedElements;
		}

        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Begin");
			// Hard cast, so an element that is not an ITag throws here.
			ValidationResult result = Validate((ITag)tag, ref resList);
			LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Finish");

			return result;
		}

        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Begin");
            // The explicit cast throws for attributes of another type but lets null through, and
            // the check below handles null.
            ITableTagExtendedAttributes tableAttribs = ((ITableTagExtendedAttributes)((IExtensibleModelElement)tag).GetExtendedAttributes());
            string summary = string.Empty;

            // problem with machine generated pdfs having no summary field
            if (tableAttribs != null)
            {
                // With null attributes the summary stays empty and the table is treated as having
                // no summary.
                summary = tableAttribs.GetSummary();
            }

            // A null summary and an empty one both count as missing.
            if (string.IsNullOrEmpty(summary))
            {
                ValidationResultObject resultObject = null;
                // Only FAILED, WARNING and USER_VERIFICATION produce an entry, and all three use
                // the same WARNING_SUMMARY message. Any other setting, such as PASSED, adds
                // nothing but is still returned as the status.
                switch(TreatMissingSummaryAs)
                {
                    case ValidationResult.FAILED:
                        resultObject = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.WARNING_SUMMARY, tag);
                        break;
                    case ValidationResult.WARNING:
                        resultObject = ValidationUtilities.CreateWarningEntry(sID, Properties.Resources.WARNING_SUMMARY, tag);
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.WARNING_SUMMARY, tag);
                        break;
                }
                if(resultObject != null)
                {
                    // The fix id is set only on the missing-summary entry; the user-verify entry
                    // for a present summary has none.
                    resultObject.FixObjectId = FixObjectIds.TABLE_MISSING_SUMMARY;
                    resList.Add(resultObject);
                }
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Finish");
                return TreatMissingSummaryAs;
            }
            else
            {      
                if (RequireUserVerifyForSummary)
                {
                    // The summary text is formatted into the message so that the user can judge
                    // it.
                    ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, 
                        string.Format(Properties.Resources.USER_VERIFY_SUMMARY, summary), tag);
                    resList.Add(resultObject);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Finish");
                    return ValidationResult.USER_VERIFICATION;                
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilitySummary", "Validate", "Finish");
            // Reached only when a summary exists and user verification is off. No entry is added
            // here.
            return ValidationResult.PASSED;
        }
    }
}
