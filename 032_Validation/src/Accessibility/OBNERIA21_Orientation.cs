/*
 * Registers the inherited orientation check under OBNERIA 2021 with its own identifier, passed
 * message and profile. Setup runs once behind the Initialized flag, and Initialize returns true on
 * each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    // OBNERIA21_Orientation
    internal class OBNERIA21_Orientation : WCAG2Orientation
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Orientation", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_326";

                // getMethod is set to null, so this class supplies no element getter to the
                // inherited check.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.Orientation_Passed;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.WCAG_2_1_3_4_Orientation,
                    Description = Validation.Properties.Resources.WCAG_2_1_3_4_Orientation_DESC
                };
                // Added only on the first call; later calls skip the block.
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Orientation", "Initialize", "Finish");
            return true;
        }
    }
}
