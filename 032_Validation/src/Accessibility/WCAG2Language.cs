/*
 * Configures the WCAG 2.1 language check inherited from WCAGLanguage. Initialize sets the tag
 * lookup, the passed message, the identifier and one profile under Standards.WCAG2_1.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2Language : WCAGLanguage
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Language", "Initialize", "Begin");

            // Uses an early return instead of wrapping the setup in an if-block. After the first
            // call nothing below runs, so the profile is added only once.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Language", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            // Selects the document's tags as the elements to inspect.
            getMethod = ValidationUtilities.GetTags;
            PassedMessage = Properties.Resources.LANGUAGE_PASSED;
            NotApplicableMessage = "";
            this._id = "ACCESS_241";

            var profile = new StandardProfile
            {
                StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Properties.Resources.WCAG2_1,
                CheckpointName = Properties.Resources.WCAG_2_3_1,
                TestName = Properties.Resources.WCAG_2_3_1_LANGUAGE,
                Description = Properties.Resources.WCAG_2_3_1_LANGUAGE_DESC
            };

            _standardProfiles.Add(Standards.WCAG2_1, profile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Language", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
