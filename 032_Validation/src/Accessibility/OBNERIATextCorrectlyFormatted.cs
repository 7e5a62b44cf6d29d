/*
 * Spell-checks the text of the document's tag tree and reports each word its language dictionary
 * rejects. Initialize sets the defaults: fail unknown words, skip all-uppercase words and words
 * with digits, and fall back to "en". Validate first handles the disabled case and the configured
 * results that need no checking. It then loads the shared spell engine and passes the text runs of
 * each top-level tag to ValidateText. ValidateText reports each unknown word and marks the tagged
 * elements its text overlaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using NHunspell;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIATextCorrectlyFormatted : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {

        /// <summary>
        /// Determines if the user will manually supplied text instead of text extraction
        /// </summary>
        public bool OverridingText
        {
            get { return (bool)GetProperty("OVERRIDING_TEXT"); }
            set { SetProperty("OVERRIDING_TEXT", value); }

        }

        /// <summary>
        /// When true, Validate skips spelling entirely and adds one user-verification entry for the
        /// whole tag tree.
        /// </summary>
        public bool DisableDictionaryCheck
        {
            get { return (bool)GetProperty("DISABLE_DICTIONARY_CHECK"); }
            set { SetProperty("DISABLE_DICTIONARY_CHECK", value); }

        }

        public bool IgnoreUppercase
        {
            get { return (bool)GetProperty("IGNORE_WORDS_IN_UPPERCASE"); }
            set { SetProperty("IGNORE_WORDS_IN_UPPERCASE", value); }
        }

        public bool IgnoreWordsContainNumber
        {
            get { return (bool)GetProperty("IGNORE_WORDS_THAT_CONTAIN_NUMBER"); }
            set { SetProperty("IGNORE_WORDS_THAT_CONTAIN_NUMBER", value); }
        }

        /// <summary>
        /// This indicates how we should interpret a word that is not in the dictionary. 
        /// The default behavior is the word will fail. If there is no dictionary for a language, please set this to ValidationResult.Warning
        /// </summary>
        public ValidationResult TreatMissingWordAs
        {
            get { return (ValidationResult)GetProperty("TREAT_MISSING_WORDS_AS"); }
            set { SetProperty("TREAT_MISSING_WORDS_AS", value); }
        }

        /// <summary>
        /// If presented with text that doesn't have a language set, what dictionary do we assume?
        /// </summary>
        public string DefaultLang
        {
            get { return (string)GetProperty("OBNERIA_DEFAULT_LANGUAGE"); }
            set { SetProperty("OBNERIA_DEFAULT_LANGUAGE", value); }
        }

        /// <summary>
        /// Shared message template reset for every reported word, with {0} filled by the word and
        /// {1} by the language.
        /// </summary>
        protected string UserVerifyMessage = string.Empty;
        protected string DisableCheckMsg = string.Empty;
        private SpellEngine _nhunspellEngine;

        /// <summary>
        /// Generic Initialization
        /// </summary>
        /// <returns></returns>

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_181";
                // FAILED is the default, so an unknown word fails the check unless the property is
                // changed.
                TreatMissingWordAs = ValidationResult.FAILED;
                UserVerifyMessage = Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_FAILED;
                OverridingText = true;
                IgnoreUppercase = true;
                IgnoreWordsContainNumber = true;
                DefaultLang = "en";
                DisableDictionaryCheck = false;
                DisableCheckMsg = Resources.OBNERIA_CHECKPOINT_A11_DESC;
                StandardProfile sprof = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_A, TestName = Resources.OBNERIA_CHECKPOINT_A11, Description = Resources.OBNERIA_CHECKPOINT_A11_DESC };
                _standardProfiles.Add(Standards.OBNERIA_2018, sprof);
            }

            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Initialize", "Finish");

            return true;

        }

        /// <summary>
        /// Must run before ValidateText, which calls _nhunspellEngine for every word; Validate
        /// calls it only after its early exits.
        /// </summary>
        protected void InitializeDictionary()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "InitializeDictionary", "Begin");
            _nhunspellEngine = ValidationUtilities.NhunspellEngine;
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "InitializeDictionary", "Finish");
        }

        /// <summary>
        /// Returns PASSED, or TreatMissingWordAs if any word was reported. Each word is keyed by
        /// its starting text offset, and each reported word adds one entry.
        /// </summary>
        protected ValidationResult ValidateText(List<ITextRun> textElements, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "ValidateText", "Begin");
            ValidationResult resValueToReturn = ValidationResult.PASSED;
            var words = new WordsRange(textElements, OverridingText);

            foreach (var word in words.Words)
            {
                // For example, "A4" is skipped by the digit rule and "PDF" by the uppercase rule;
                // "Pdf" is still checked.
                if (IgnoreWordsContainNumber && word.Value.Any(char.IsDigit))
                    continue;

                if (IgnoreUppercase && word.Value.All(char.IsUpper))
                    continue;

                try
                {
                    // index is the offset just past the word. For example, Key 20 and "teh" give
                    // 23.
                    int index = word.Key + word.Value.Length;
                    // Picks the first text range that ends after the word's start; its language
                    // decides which dictionary is used. A word with no such range is skipped.
                    var wordElement = words.RangeWrodElement.FirstOrDefault(r => r.TextEndIndex > word.Key); ;

                    if (wordElement == null)
                        continue;

                    // Language codes are lowercased before the engine lookup, and a blank language
                    // falls back to DefaultLang.
                    var language = !string.IsNullOrWhiteSpace(wordElement.Language) ? wordElement.Language.ToLower() : DefaultLang;


                    //is there a dictionary for the language?
                    try
                    {
                        // A missing dictionary and any exception from the lookup or from Spell
                        // both land in the catch below, which switches the message to the
                        // no-dictionary text.
                        if (_nhunspellEngine[language] == null)
                            throw new Exception();

                        if (_nhunspellEngine[language].Spell(word.Value))
                            continue;
                        else
                            UserVerifyMessage = Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_FAILED;
                    }
                    catch
                    {
                        UserVerifyMessage = Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_NO_DICTIONARY;
                    }

                    // When the range starts after the word, start moves back by the gap. For
                    // example, Key 10 and TextStartIndex 12 give start 8; otherwise start equals
                    // Key.
                    var start = word.Key - ((wordElement.TextStartIndex > word.Key) ? wordElement.TextStartIndex - word.Key : 0);

                    ValidationResultObject valObj = null;
                    switch (TreatMissingWordAs)
                    {
                        case ValidationResult.FAILED:
                            valObj = ValidationUtilities.CreateFailedEntry(sID, string.Format(UserVerifyMessage, word.Value, language));
                            break;
                        case ValidationResult.WARNING:
                            valObj = ValidationUtilities.CreateWarningEntry(sID, string.Format(UserVerifyMessage, word.Value, language));
                            break;
                        case ValidationResult.USER_VERIFICATION:
                            valObj = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(UserVerifyMessage, word.Value, language));
                            break;
                    }

                    // Attaches every range that overlaps [start, index). For example, a word
                    // spanning 20 to 23 marks both a range ending at 21 and one starting at 21.
                    foreach (var r in words.RangeWrodElement.Where(r => r.TextEndIndex > start && r.TextStartIndex < index))
                    {
                        valObj.AddElementWithIssue(r.Element);
                    }

                    var info = new TextIncorrectlyFormatted { Word = word.Value, Language = language };
                    // Tags the entry with the text fix id and records the word and language, so
                    // the fix has the data it needs.
                    valObj.FixObjectId = FixObjectIds.TEXT_INCORRECTLY_FORMATTED;
                    valObj.AdditionalInfo = info;
                    resList.Add(valObj);

                    // Any reported word sets the result to the configured value, whether or not a
                    // dictionary was found.
                    resValueToReturn = TreatMissingWordAs;

                }
                catch
                {
                    throw;
                }

            }
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "ValidateText", "Finish");
            return resValueToReturn;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {

            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            //check to see if disabled
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // PASSED, NOT_APPLICABLE and SKIPPED short-circuit without reading any text.
            // NOT_APPLICABLE adds its entry but returns PASSED.
            switch (TreatMissingWordAs)
            {
                case ValidationResult.PASSED:
                    resList.Add(ValidationUtilities.CreatePassedEntry(sID, Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED_PROPERTY));
                    ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
                    return ValidationResult.PASSED;
                case ValidationResult.NOT_APPLICABLE:
                    resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_NOT_APPLICABLE_PROPERTY));
                    ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
                    return ValidationResult.PASSED;
                case ValidationResult.SKIPPED:
                    ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
                    return ValidationResult.SKIPPED;
            }

            if (DisableDictionaryCheck)
            {

                // A single entry covers the whole tag tree, because no words are inspected.
                resList.Add(ValidationUtilities.CreateUserVerifyEntry(sID, DisableCheckMsg, model.GetDoc().GetTags()));
                ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
                return ValidationResult.USER_VERIFICATION;
            }

            InitializeDictionary();

            var container = model.GetDoc().GetTags();

            // Each top-level tag's text is checked separately, so a word is never built across two
            // top-level tags.
            foreach (ITag element in container)
            {
                var textElements = ValidationUtilities.GetTextElementsInContainer(element);

                var isValid = ValidateText(textElements, ref resList);

                // The first non-passed result is kept; later tags cannot change it back or
                // overwrite it.
                if (res == ValidationResult.PASSED && isValid != ValidationResult.PASSED)
                    res = isValid;

            }

            if (res == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, Resources.OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED));
            }
            ActionLogger.GetInstance.Log("Validation", nameof(OBNERIATextCorrectlyFormatted), "Validate", "Finish");
            return res;

        }
    }
}
