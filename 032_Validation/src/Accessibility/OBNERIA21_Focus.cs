/*
 * Adapts the inherited WCAG22_Focus check to OBNERIA 2021. On its first call, Initialize sets the
 * ID ACCESS_339, the passed and not-applicable messages and a WCAG 3.2 change-of-context profile.
 * It leaves getMethod null, and validation is left to the base class.
 */
using Validation.Properties;
using LoggerLibrary;
using System;
using CyviDor.Model;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]

    class OBNERIA21_Focus : WCAG22_Focus
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Focus", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_339";

                // The collector is explicitly null, so no element list is supplied from here.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.FOCUS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FOCUS_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_3_2,
                    TestName = Validation.Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT,
                    Description = Validation.Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT_DESC
                };

                // The guard above makes sure this profile is added only once per instance.
                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Focus", "Initialize", "Finish");
            return true;
        }
    }
}
