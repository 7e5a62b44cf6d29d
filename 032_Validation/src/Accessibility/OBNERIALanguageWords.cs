using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIALanguageWords : OBNERIATextCorrectlyFormatted
    {
        public OBNERIALanguageWords() : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageWords", "OBNERIALanguageWords", "Begin");

            // Forces the flag to false after base(), so this class's Initialize performs its own
            // setup on the first call even if the parent constructor left the instance marked as
            // initialized.
            Initialized = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageWords", "OBNERIALanguageWords", "Finish");
        }

        #region Implementation of IValidator

        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageWords", "Initialize", "Begin");

            // Repeat calls return before any option is reassigned, so values changed after the
            // first Initialize are kept.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageWords", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_218";

            TreatMissingWordAs = ValidationResult.FAILED;
            UserVerifyMessage = Resources.OBNERIA_LANGUAGE_WORD_FAILED;
            OverridingText = true;
            IgnoreUppercase = true;
            IgnoreWordsContainNumber = true;
            // getMethod and the passed and not-applicable messages are not set here, so they keep
            // whatever values the constructor chain gave them.
            DefaultLang = "en";
            DisableDictionaryCheck = false;
            DisableCheckMsg = Resources.OBNERIA_CHECKPOINT_I3_DESC;

            var standardProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA_2018,
                CheckpointName = Resources.OBNERIA_SECTION_I,
                TestName = Resources.OBNERIA_CHECKPOINT_I3,
                Description = Resources.OBNERIA_CHECKPOINT_I3_DESC
            };
            this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageWords", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
