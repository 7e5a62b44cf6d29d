/*
 * Checks that heading levels deepen by at most one step at a time, under PDF/UA-1. The model-level
 * Validate first runs a MixedHeadingsAccessibility sub-validator and returns FAILED with that
 * validator's entries if it fails. Otherwise it resets _currentHeadingLevel to 0 and passes each
 * heading from getMethod, in list order, through the per-element Validate. The per-element
 * Validate compares each level with the previous heading's level and tag, which are kept in
 * fields, so results depend on call order and on that reset. When no headings are found, the
 * result is whatever StatusWhenNoHeadingsFound holds, which Initialize sets to FAILED.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class HeadingsAccessibilityNestingLevels : AccessibilityValidatorImpl, ITagValidator
    {
        protected ElementType[] _supportedElements;
        /// <summary>
        /// Level of the last heading seen. A value of 0 means no heading yet, which is how a first
        /// heading other than H1 is detected.
        /// </summary>
        protected long _currentHeadingLevel;
        /// <summary>
        /// Previous heading, attached to a failure entry as AdditionalInfo so both ends of a skip
        /// are reported.
        /// </summary>
        protected ITag _currentHeadingTag;
        protected IValidator _mixedHeadings = new MixedHeadingsAccessibility();

        /// <summary>
        /// Gets the element types supported by this validator
        /// </summary>
        /// <returns>The supported element types</returns>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Stored in the property bag under PROP_DOCUMENT_NO_HEADINGS, and the getter casts it
        /// back. A value outside the four switch cases below adds no entry but is still returned.
        /// </summary>
        public ValidationResult StatusWhenNoHeadingsFound
        {
            get => (ValidationResult)GetProperty("PROP_DOCUMENT_NO_HEADINGS");
            set => SetProperty("PROP_DOCUMENT_NO_HEADINGS", value);
        }

        /// <summary>
        /// Initialize the validator.
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_13";
                getMethod = ValidationUtilities.GetHeadings;

                PassedMessage = Resources.PASSED_HEADING_NESTING_LEVELS;
                NotApplicableMessage = Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_4_HEADINGS,
                    TestName = Resources.PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS,
                    Description = Resources.PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS_DESC
                };
                _standardProfiles.Add(Standards.PDF_UA_1, stp);

                // The sub-validator is initialized once here and given this validator's ID as its
                // sID.
                _mixedHeadings.Initialize();
                _mixedHeadings.sID = _id;

            }
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Validates the heading levels nesting.
        /// </summary>
        /// <param name="tag">tag being examined</param>
        /// <param name="resList">the list of validations to add to</param>
        /// <returns>The validation result for this tag</returns>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            // The cast on the next line selects the IModelElement overload. An ITag-typed argument
            // would resolve back to this method again.
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Begin");
            //Execute imitation overloaded method
            ValidationResult status = Validate((IModelElement)tag, ref resList);
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
            return status;
        }

        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Begin");
            // A level of -1 marks a non-heading. Casting to ITag throws if the element is not a
            // tag.
            long newLevel = ValidationUtilities.GetHeadingLevel((ITag)tag);

            //If the tag is not a heading, determine its status
            if (newLevel == -1)
            {
                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            else if (newLevel <= _currentHeadingLevel || newLevel == _currentHeadingLevel + 1)
            {
                //Go to next level or any prior level (H2 to H4 or H4 to H2) or stay the same level (H2 to H2)
                _currentHeadingLevel = newLevel;
                // Example: 2 then 3 passes (one step deeper), 4 then 2 passes, and 2 then 2
                // passes. With the level still at 0, only H1 passes, as 0 + 1.
                _currentHeadingTag = tag as ITag;
                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            else
            {
                // Example: a first heading of H3 (level still 0) gets "14-002" and the message is
                // formatted with 0 and 3. H1 followed by H3 gets "14-003".
                string matterhornIndex = _currentHeadingLevel == 0 && newLevel != 1 ? "14-002" : "14-003";

                //Failure condition is either first heading is not H1 or nesting levels are out of order
                var resEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_HEADING_LEVELS, _currentHeadingLevel, newLevel), tag, matterhornIndex);
                // AdditionalInfo is null when the very first heading fails, since no tag has been
                // stored yet.
                resEntry.AdditionalInfo = _currentHeadingTag;
                resEntry.FixObjectId = FixObjectIds.HEADING_NESTING_INCORRECT;
                resList.Add(resEntry);

                // The level advances even on failure, so one skip is reported once. For H1, H3,
                // H4, only H3 fails, because H4 is one step below H3.
                _currentHeadingLevel = newLevel;
                _currentHeadingTag = tag as ITag;
                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return ValidationResult.FAILED;
            }
        }

        /// <summary>
        /// The assigned type of this validator
        /// </summary>
        public override ValidatorType Type => ValidatorType.SHARED;

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Begin");
            //default to success
            ValidationResult status = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<ValidationResultObject> mixedReslist = new List<ValidationResultObject>();
            // The dispatcher is passed down only when this validator has one. Otherwise the
            // sub-validator keeps its own.
            if (PDFLibraryDispatcher != null)
            {
                _mixedHeadings.PDFLibraryDispatcher = PDFLibraryDispatcher;
            }
            // A mixed-headings failure ends the check without testing nesting. When the
            // sub-validator does not fail, its entries in mixedReslist are dropped.
            if (_mixedHeadings.Validate(model, ref mixedReslist) == ValidationResult.FAILED)
            {
                resList.AddRange(mixedReslist);
                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return ValidationResult.FAILED;
            }

            // This reset is needed because the fields outlive each run. Without it, the last level
            // from a previous model would be compared with this model's first heading.
            _currentHeadingLevel = 0;

            List<IModelElement> headingList = getMethod(model);

            if (headingList == null || headingList.Count == 0)
            {
                ValidationResultObject failEntry;
                // Only these four results add an entry. Any other stored value returns silently.
                switch (StatusWhenNoHeadingsFound)
                {
                    case ValidationResult.FAILED:
                        failEntry = ValidationUtilities.CreateFailedEntry(sID, Resources.FAILED_NO_HEADINGS, model);
                        failEntry.FixObjectId = FixObjectIds.NO_HEADINGS;
                        resList.Add(failEntry);
                        break;
                    case ValidationResult.WARNING:
                        failEntry = ValidationUtilities.CreateWarningEntry(sID, Resources.FAILED_NO_HEADINGS, model);
                        failEntry.FixObjectId = FixObjectIds.NO_HEADINGS;
                        resList.Add(failEntry);
                        break;
                    case ValidationResult.NOT_APPLICABLE:
                        resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Resources.FAILED_NO_HEADINGS));
                        break;
                    case ValidationResult.PASSED:
                        resList.Add(ValidationUtilities.CreatePassedEntry(sID, Resources.FAILED_NO_HEADINGS));
                        break;
                }

                ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
                return StatusWhenNoHeadingsFound;
            }

            // Every heading is checked even after a failure, so each skip in the document gets its
            // own entry.
            foreach (IModelElement heading in headingList)
            {
                if (Validate(heading, ref resList) == ValidationResult.FAILED)
                {
                    status = ValidationResult.FAILED;
                }
            }

            // Failed headings already added their own entries, so a single passed entry is added
            // only when none failed.
            if (status == ValidationResult.PASSED)
            {
                //failures are logged when the headings are tested

                ValidationResultObject okEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);

                resList.Add(okEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "HeadingsAccessibilityNestingLevels", "Validate", "Finish");
            return status;
        }
    }
}
