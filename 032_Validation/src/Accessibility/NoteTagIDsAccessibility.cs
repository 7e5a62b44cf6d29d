/*
 * Checks every note returned by the configured getter for a PDF ID and reports the notes that lack
 * one, with the outcome driven by the TreatMissingIDAs setting. Initialize must run before
 * Validate, because it sets the check ID, the note getter, the messages and the PDF/UA profile. It
 * works only while Initialized is false, so later calls change nothing. Validate appends entries
 * to the caller's list and returns one overall status. A SKIPPED or NOT_APPLICABLE setting
 * short-circuits the check, and a PASSED setting reports a pass even when notes lack IDs.
 */
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;



namespace Validation.Accessibility
{
    internal class NoteTagIDsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties
        /// <summary>
        /// What to do when there is no ID attribute
        /// </summary>
        public ValidationResult TreatMissingIDAs
        {
            get
            {
                // The stored object is cast straight back to ValidationResult, so the value kept
                // under this key must be of that type.
                return (ValidationResult)GetProperty("STATUS_NOTE_NO_ID");
            }
            set
            {
                SetProperty("STATUS_NOTE_NO_ID", value);
            }
        }
        #endregion

        #region IValidator Interface
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", 
                "NoteTagIDsAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                // FAILED is the default. Unless the setting is changed after Initialize, each note
                // without an ID produces a failed entry.
                TreatMissingIDAs = ValidationResult.FAILED;
                _id = "ACCESS_95";
                // Validate calls this getter to collect the notes from the model.
                getMethod = ValidationUtilities.GetNotes;

                NotApplicableMessage = Validation.Properties.Resources.NOTE_IDS_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.NOTE_IDS_PASSED;

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_9_NOTES_REFERENCES,
                    TestName = Validation.Properties.Resources.PDF_UA_7_9_NOTES_ID_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_9_NOTES_ID_TEST_DESC,
                };

                // The profile is added only inside the Initialized guard, so it is registered once
                // per instance.
                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(
            CyviDor.Model.IModel model,
            ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Validate", "Begin");
            // A SKIPPED setting turns the check off just as Enabled being false does, and no entry
            // is added.
            if (!Enabled || TreatMissingIDAs == ValidationResult.SKIPPED)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> notes = getMethod(model);

            // Having no notes, or a NOT_APPLICABLE setting, gives one not-applicable entry for the
            // whole document rather than one per note.
            if (!notes.Any() || TreatMissingIDAs == ValidationResult.NOT_APPLICABLE)
            {
                ValidationResultObject entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // A note counts as missing an ID when GetPdfID returns null or an empty string. Each
            // element from the getter is treated as an ITag.
            List<ITag> nonPdfIdNotes = notes.Cast<IModelElement>()
                .Where(note => string.IsNullOrEmpty((note as ITag).GetPdfID()))
                .Select(note => note as ITag).ToList();

            // Add a Passed record
            if (!nonPdfIdNotes.Any() || TreatMissingIDAs == ValidationResult.PASSED)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // Add a record for each non id Note
            foreach (ITag note in nonPdfIdNotes)
            {
                ValidationResultObject entry = null;

                // Only FAILED, WARNING and USER_VERIFICATION produce per-note entries, all with
                // the same message, index "19-003" and the MISSING_TAG_ID fix. Any other setting
                // that reaches here leaves entry null, and nothing is added for that note.
                switch (TreatMissingIDAs)
                {
                    case ValidationResult.FAILED:
                        entry = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.NOTE_ID_FAILED, note, "19-003");
                        entry.FixObjectId = FixObjectIds.MISSING_TAG_ID;
                        break;
                    case ValidationResult.WARNING:
                        entry = ValidationUtilities.CreateWarningEntry(sID, Validation.Properties.Resources.NOTE_ID_FAILED, note, "19-003");
                        entry.FixObjectId = FixObjectIds.MISSING_TAG_ID;
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        entry = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.NOTE_ID_FAILED, note, "19-003");
                        entry.FixObjectId = FixObjectIds.MISSING_TAG_ID;
                        break;
                }

                if (entry != null)
                {
                    resList.Add(entry);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "NoteTagIDsAccessibility", "Validate", "Finish");
            // The setting itself is returned. For example, with WARNING and three notes lacking
            // IDs, three warning entries are added and WARNING is returned.
            return TreatMissingIDAs;
        }

        #endregion
    }
}
