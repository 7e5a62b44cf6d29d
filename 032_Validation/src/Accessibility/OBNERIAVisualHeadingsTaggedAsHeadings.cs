/*
 * Finds text set in a font larger than the most common font of the tagged text, where no tag
 * ancestor of that text is a heading or an ignored structure type. Validate loads the document's
 * fonts into documentFonts and gathers the text runs under each top-level tag. ValidateText then
 * picks the most frequent font id among those runs, takes that font's text-matrix size as the body
 * size, and walks up the tag chain of every run whose font is strictly larger. Depending on
 * GenerateDetailedLog, uncleared runs become one user-verification entry each or a single summary
 * entry; the check never returns FAILED.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAVisualHeadingsTaggedAsHeadings : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Validate refills this list on every call and ValidateText reads it, so ValidateText
        /// depends on Validate having loaded the same model's fonts first.
        /// </summary>
        private List<IFont> documentFonts;
        /// <summary>
        /// Parsed form of IgnoreIfDescOfTags. Entries are compared with ElementType enum names, so
        /// each entry must match a member name exactly, including case.
        /// </summary>
        private string[] _ignoreIfDescOfTags;

        /// <summary>
        /// Kept in the property bag under GENERATE_DETAILED_LOG. Initialize sets it to false, so
        /// uncleared runs are counted into one summary entry unless the flag is changed.
        /// </summary>
        public bool GenerateDetailedLog
        {
            get { return (bool)GetProperty("GENERATE_DETAILED_LOG"); }
            set { SetProperty("GENERATE_DETAILED_LOG", value); }
        }

        /// <summary>
        /// Stores the raw string in the property bag and rebuilds _ignoreIfDescOfTags from it: the
        /// string is split on ';', empty pieces are dropped and spaces are trimmed. For example,
        /// "Table; TOC;;Link" gives Table, TOC and Link. A null or whitespace value is stored but
        /// leaves the previous array in place.
        /// </summary>
        public string IgnoreIfDescOfTags
        {
            get
            {
                return (string)GetProperty("OBNERIA_IGNORE_CHILDREN_OF");
            }

            set
            {
                SetProperty("OBNERIA_IGNORE_CHILDREN_OF", value);

                try
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        string myValue = value;

                        _ignoreIfDescOfTags = myValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0, len = _ignoreIfDescOfTags.Count(); i < len; i++)
                        {
                            string currentTagString = _ignoreIfDescOfTags[i];

                            currentTagString = currentTagString.Trim(' ');

                            _ignoreIfDescOfTags[i] = currentTagString;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Initialize", "Begin");

            // If validator has never been initialized
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_188";
                PassedMessage = Validation.Properties.Resources.PASSED_Visual_Headings_Tagged_As_Headings;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_Visual_Headings_Tagged_As_Headings;
                // Assigned through the property so that its setter also fills _ignoreIfDescOfTags,
                // which ValidateText reads.
                IgnoreIfDescOfTags = "Table;TOC;Figure;Formula;Link";
                GenerateDetailedLog = false;

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_G,
                    TestName = Resources.OBNERIA_CHECKPOINT_G1,
                    Description = Resources.OBNERIA_CHECKPOINT_G1_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2018, sProfile);

            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Initialize", "Finish");

            return true;
        }

        /// <summary>
        /// Expects a non-empty list, because Validate returns early when there is no text, and
        /// expects documentFonts to be loaded already.
        /// </summary>
        protected ValidationResult ValidateText(List<ITextRun> textElements, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "ValidateText", "Begin");

            ValidationResult res = ValidationResult.PASSED;

            // The body font is the most frequent font id among these runs. On a tie, the id seen
            // first wins, because GroupBy keeps first-appearance order and OrderByDescending is
            // stable. For example, ids 3, 5, 3, 7, 5 pick 3.
            List<int> fontIds = new List<int>(textElements.Cast<ITextRun>().Select(textElement => textElement.GetFontID()));

            // get mode font id

            int modeFontId = fontIds.GroupBy(v => v).OrderByDescending(g => g.Count()).First().Key;

            // get mode document font

            var modefont = documentFonts.Where(v => v.GetID() == modeFontId).FirstOrDefault();

            // Only document fonts strictly larger than this size count as heading-like, and runs
            // are matched by font id. For example, with a body size of 10, a run in a size-14 font
            // is checked, but a run in another size-10 font is not.
            int modeSize = modefont.GetTextMatrixSize();

            // get font sizes larger than mode

            // get list of larger document fonts

            List<IFont> largerDocFonts = documentFonts.Where(f => f.GetTextMatrixSize() > modeSize).ToList();

            // get ids of larger document fonts

            List<int> largerFontIds = largerDocFonts.Select(f => f.GetID()).ToList();

            // get list of content with large document fonts

            List<ITextRun> FailedContent = textElements.Cast<ITextRun>().Where(textElement => largerFontIds.Contains(textElement.GetFontID())).ToList();

            int count = 0;
            // Each checked run starts its search at its grandparent. The climb stops at the root
            // Tags element, at the first non-tag element, or at a heading or ignored ancestor.
            foreach (ITextRun failedElement in FailedContent)
            {
                // get parent
                IModelElement elementParent = failedElement.GetParent().GetParent();

                bool passedElement = false;

                while (elementParent != null && elementParent.GetElementType() != ElementType.Tags)
                {
                    // A non-tag ancestor ends the climb, and the run stays uncleared.
                    if (!(elementParent is ITag))
                    {
                        break;
                    }

                    ITag tmpTag = elementParent as ITag;

                    // A heading ancestor, or an ancestor whose element-type name is in the ignore
                    // list, clears the run. For example, large text inside a Table is not
                    // reported.
                    if (tmpTag.GetModel().IsHeadingTag(tmpTag.GetTagTypeName(), true) || _ignoreIfDescOfTags.Contains(tmpTag.GetElementType().ToString()))
                    {
                        passedElement = true;
                        break;
                    }

                    elementParent = elementParent.GetParent();
                }

                // In detailed mode each uncleared run is reported separately; otherwise runs are
                // only counted. Either way, the overall result becomes USER_VERIFICATION.
                if (!passedElement)
                {
                    if (GenerateDetailedLog)
                    {
                        ValidationResultObject resOb = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.OBNERIA_VISUAL_HEADING_USER_VERIFY, failedElement);
                        resList.Add(resOb);
                    }
                    else
                    {
                        count++;
                    }
                    {
                        res = ValidationResult.USER_VERIFICATION;
                    }

                }
            }

            // Adds one summary entry that carries the count and points at no element. For example,
            // four uncleared runs give one entry formatted with 4.
            if (!GenerateDetailedLog && count > 0)
            {
                ValidationResultObject resObject = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.OBNERIA_VISUAL_HEADING_USER_VERIFY_SINGLE_ENTRY, count.ToString()), null);
                resList.Add(resObject);
            }


            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "ValidateText", "Finish");
            return res;
        }

        /// <summary>
        /// Reloads documentFonts on every call, so ValidateText measures against this model's
        /// fonts.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Validate", "Begin");

            ValidationResult isValid = ValidationResult.PASSED;
            if (Enabled == false)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Validate", "Finish");

                return ValidationResult.SKIPPED;
            }

            documentFonts = new List<IFont>();

            // Get document fonts
            foreach (var fontIter in model.GetDoc().GetFonts())
            {
                documentFonts.Add(fontIter as IFont);
            }

            ITags rootTags = model.GetDoc().GetTags();

            List<ITextRun> texts = new List<ITextRun>();

            // Get text contents
            foreach (ITag tag in rootTags)
            {
                // Only text reachable from the top-level tags is gathered, so content outside the
                // tag tree does not count toward the body font.
                var childTexts = ValidationUtilities.GetTextElementsInContainer(tag);

                texts.AddRange(childTexts);
            }

            // With no tagged text there is no body font to measure. The check reports not
            // applicable and never calls ValidateText, which needs at least one run.
            if (texts.Any() == false)
            {
                ValidationResultObject resObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resObject);

                ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            ValidationResult result = ValidateText(texts, ref resList);

            // ValidateText returns only passed or user verification, so isValid stays passed
            // unless text was flagged for user verification.
            if (result != ValidationResult.PASSED)
            {
                isValid = result;
            }
            
            // Add resObject when passed.
            if (isValid == ValidationResult.PASSED)
            {
                // A passed entry is added only when no run was left for user verification.
                ValidationResultObject resObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObject);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualHeadingsTaggedAsHeadings", "Validate", "Finish");

            return isValid;
        }
    }
}
