/*
 * Adapts the inherited WCAG2Language check to OBNERIA 2021 by overriding only Initialize. On the
 * first call it sets the tag collector, the passed message, an empty not-applicable message, the
 * ID ACCESS_332 and the standard profile. Later calls return immediately.
 */
using System;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_LanguageIdentifier : WCAG2Language
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LanguageIdentifier", "Initialize", "Begin");
            // The early return makes every call after the first a no-op, so the profile below is
            // added only once.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LanguageIdentifier", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            // GetTags is stored for the base class. This class does not call it.
            getMethod = ValidationUtilities.GetTags;

            PassedMessage = Validation.Properties.Resources.LANGUAGE_PASSED;
            NotApplicableMessage = ""; //Our Rule can't be not-applicable

            _id = "ACCESS_332";

            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                CheckpointName = Validation.Properties.Resources.WCAG_2_3_1,
                TestName = Validation.Properties.Resources.WCAG_2_3_1_LANGUAGE,
                Description = Validation.Properties.Resources.WCAG_2_3_1_LANGUAGE_DESC
            };

            // This line is reached only on the first call, so the OBNERIA 2021 profile is
            // registered at most once per instance.
            _standardProfiles.Add(Standards.OBNERIA_2021, profile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LanguageIdentifier", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
