/*
 * Checks that heading tag names end in a numeric level, under the PDF/UA-1 headings checkpoint.
 * Validate takes the tags returned by getMethod and keeps those whose type name starts with "H".
 * For each one that model.IsHeadingTag accepts, it adds a user-verify entry when the characters
 * after the first do not parse as an integer. The result is USER_VERIFICATION if any tag was
 * flagged, PASSED if at least one heading was seen and none was flagged, and NOT_APPLICABLE
 * otherwise. Initialize must run first, since getMethod and both messages are set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class HeadingAccessibilityArabicNumerals : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Initialize the validator.
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_105";
                // Validate reads tags only through getMethod, so it stays unset until this point.
                getMethod = ValidationUtilities.GetTags;

                PassedMessage = Resources.PASSED_HEADING_ARABIC_NUMERALS;
                NotApplicableMessage = Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                
                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_4_HEADINGS,
                    TestName = Resources.PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS,
                    Description = Resources.PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS_DESC
                };
                _standardProfiles.Add(Standards.PDF_UA_1, stp);
                
            }
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Begin");
            //default to success
            ValidationResult status = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            
            // The "H" prefix only narrows the list, and each name is confirmed with
            // model.IsHeadingTag below. Cast<ITag> throws InvalidCastException if getMethod
            // returns an element that is not an ITag.
            List<ITag> tags = getMethod(model).Cast<ITag>().Where(tag => tag.GetModelElementTypeName().StartsWith("H")).ToList();
            if (tags.Count > 0)
            {
                bool containsHeading = false;

                //This is a document with headings, check to see if they are properly formatted
                foreach (ITag tag in tags)
                {
                    string tagName = tag.GetModelElementTypeName();

                    if (model.IsHeadingTag(tagName, true))
                    {
                        containsHeading = true;

                        // Example: "H3" gives Substring "3", which parses, so no entry is added.
                        // "HIII" gives "III", which does not parse, so it is flagged. A bare "H"
                        // has length 1 and is never flagged.
                        if (tagName.Length > 1 && !int.TryParse(tagName.Substring(1), out _))
                        {
                            //Fails if the numerals are not written in arabic style -- verification from the user is necessary
                            ValidationResultObject res = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.USER_VERIFY_ARABIC_NUMERAL, tag);
                            res.FixObjectId = FixObjectIds.HEADING_ARABIC_NUMERALS;
                            res.MatterhornIndex = "14-004";
                            res.AdditionalInfo = tag;
                            resList.Add(res);
                            // Once set, status stays USER_VERIFICATION for the rest of the loop.
                            // Each later non-numeric heading still gets its own entry.
                            status = ValidationResult.USER_VERIFICATION;
                        }
                    }
                }

                // The passed entry is added only when a real heading existed and nothing was
                // flagged.
                if (containsHeading && status != ValidationResult.USER_VERIFICATION)
                {
                    resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                    ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Finish");
                    return ValidationResult.PASSED;
                }
                else if (status != ValidationResult.USER_VERIFICATION)  //is not user verification
                {
                    resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                    ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Finish");
                    return ValidationResult.NOT_APPLICABLE;
                }
                else
                {
                    // No summary entry is added here. The per-tag user-verify entries stand as the
                    // result.
                    ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Finish");
                    return ValidationResult.USER_VERIFICATION;
                }
            }
            else
            {
                //no headings, not applicable
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "HeadingAccessibilityArabicNumerals", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
        }
    }
}
