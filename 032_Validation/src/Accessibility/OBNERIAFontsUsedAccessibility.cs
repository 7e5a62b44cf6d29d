/*
 * Checks every font in a model against a list of accepted names and reports fonts whose name
 * contains none of them. The AcceptedFontNames setter parses the list into _fontsAccepted, which
 * Initialize fills with a default. The model-level Validate resets the _fontsFailed cache, fetches
 * fonts through getMethod and passes each to the per-font Validate, then folds their results into
 * one. Failed names are cached, so a font name that appears again returns at once without a second
 * entry.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIAFontsUsedAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties

        /// <summary>
        /// Semicolon-separated list of accepted font names
        /// </summary>
        public string AcceptedFontNames
        {
            // Returns the raw string as stored, not the parsed array.
            get { return (string)GetProperty("ACCEPTED_FONTS_LIST"); }
            set
            {
                SetProperty("ACCEPTED_FONTS_LIST", value);

                // Any exception while parsing is swallowed, leaving _fontsAccepted as it was. A
                // null or blank value also leaves it unchanged.
                try
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        var listString = value;
                        // For "Times New Roman; Verdana" the split gives "Times New Roman" and "
                        // Verdana", and the loop trims the second to "Verdana". A piece made only
                        // of spaces survives the split and trims to an empty string, which the
                        // Contains match in Validate treats as matching every font.
                        _fontsAccepted = listString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        var nr = _fontsAccepted.Count();
                        for (int i = 0; i < nr; ++i)
                        {
                            var trimmed = _fontsAccepted[i];
                            trimmed = trimmed.Trim(new[] { ' ' });
                            _fontsAccepted[i] = trimmed;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// TreatNonRecommendedFontsAs
        /// </summary>
        public ValidationResult TreatNonRecommendedFontsAs
        {
            get
            {
                return (ValidationResult)GetProperty("PROP_OBNERIA_RECOMMENDED_FONTS");
            }
            set
            {
                SetProperty("PROP_OBNERIA_RECOMMENDED_FONTS", value);
            }
        }
        #endregion

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_42";

                getMethod = ValidationUtilities.GetFonts;
                PassedMessage = Resources.OBNERIA_PASSED_FONT_LIST;
                NotApplicableMessage = Resources.OBNERIA_NOT_APPLICABLE_FONT_LIST;
                AcceptedFontNames = "Times New Roman; Verdana; Arial; Tahoma; Helvetica; Calibri";
                // Default severity for a non-accepted font. Validate returns it and uses it to
                // choose the entry type.
                TreatNonRecommendedFontsAs = ValidationResult.FAILED;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_4_RECOMMENDED_FONTS,
                    Description = Resources.OBNERIA_1_4_RECOMMENDED_FONTS_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModelElement modelElement, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Begin");

            var font = modelElement as IFont;
            // An element that is not an IFont falls through to the last return, giving the
            // severity without adding an entry.
            if (font != null)
            {
                //search encountered names for match: could be PostScript name, Family Name or Style Name, which are separated by commons and different capitalization...
                var isValid = false;
                var name = font.GetName();
                // _fontsFailed is created by the model-level Validate, so that method must run
                // before this one.
                if (_fontsFailed.Contains(name))
                {
                    ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
                    return TreatNonRecommendedFontsAs; //no need to traverse _fontsAccepted list as we already know it is failed
                }

                foreach (var acceptedNameStr in _fontsAccepted)
                {
                    // The match is case-sensitive. It tries the accepted name as given, then with
                    // its spaces removed. For example, "Times New Roman" matches
                    // "TimesNewRomanPS-BoldMT" through "TimesNewRoman".
                    if (name.Contains(acceptedNameStr))
                    {
                        isValid = true;
                        break;
                    }
                    var acceptedNameNoSpace = acceptedNameStr.Replace(" ", "");
                    if (name.Contains(acceptedNameNoSpace))
                    {
                        isValid = true;
                        break;
                    }
                }
                if ( !isValid)
                {
                    // The name is cached before the entry is built, so later fonts with the same
                    // name take the early return above.
                    _fontsFailed.Add(name);
                    ValidationResultObject resFont = null;
                    if (TreatNonRecommendedFontsAs == ValidationResult.FAILED)
                    {
                        resFont = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_RECOMMENDED_FONTS, name), font);
                    }
                    else if (TreatNonRecommendedFontsAs == ValidationResult.WARNING)
                    {
                        resFont = ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.OBNERIA_FAILED_RECOMMENDED_FONTS, name), font);
                    }

                    // Text runs are attached only when an entry exists, that is, for FAILED or
                    // WARNING severities.
                    if (resFont != null)
                    {
                        resList.Add(resFont);
                        var textRuns = ValidationUtilities.GetTextRunsForFont(font);
                        foreach (var run in textRuns)
                        {
                            resFont.AddElementWithIssue(run);
                        }
                    }
                }
                else
                {
                    //if there are multiple fonts of the same name in a document we only want 1 pass (optimization)
                    ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
                    // Accepted names are not cached, so a repeated accepted font is matched again,
                    // but it still adds no entry.
                    return ValidationResult.PASSED;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
            return TreatNonRecommendedFontsAs;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Begin");

            ValidationResult val = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            if (TreatNonRecommendedFontsAs == ValidationResult.NOT_APPLICABLE)
            {
                var res = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res);

                ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            if (TreatNonRecommendedFontsAs == ValidationResult.PASSED)
            {
                var res = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(res);

                ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // A fresh cache for each run, so failures from an earlier model do not suppress
            // entries for this one.
            _fontsFailed = new List<string>();
            var fontsList = getMethod(model);
            foreach (var font in fontsList)
            {
                var rc = Validate(font, ref resList);
                // FAILED or WARNING always overwrite val, while PASSED only replaces
                // NOT_APPLICABLE. For example, fonts returning [FAILED, PASSED] give FAILED and
                // [PASSED, PASSED] give PASSED. Other returns are ignored, and a model with no
                // fonts stays NOT_APPLICABLE.
                if (rc == ValidationResult.FAILED || rc == ValidationResult.WARNING ||
                    (rc == ValidationResult.PASSED && val == ValidationResult.NOT_APPLICABLE))
                {
                    val = rc;
                }
            }
            // One passed entry for the whole model, not one per font.
            if (val == ValidationResult.PASSED)
            {
                var res = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(res);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAFontsUsedAccessibility", "Validate", "Finish");
            return val;
        }

        #region Member variables

        /// <summary>
        /// _fontsAccepted holds the trimmed names parsed by the AcceptedFontNames setter.
        /// _fontsFailed holds the font names already reported during the current model run.
        /// </summary>
        protected string[] _fontsAccepted;
        protected List<string> _fontsFailed;

        #endregion
    }
}
