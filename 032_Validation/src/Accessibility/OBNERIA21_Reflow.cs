/*
 * Registers the inherited reflow check under OBNERIA 2021 with its own identifier, passed message
 * and a profile under the 2_1_4 checkpoint. Setup runs once behind Initialized, and Initialize
 * returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    // OBNERIA21_Reflow
    internal class OBNERIA21_Reflow : WCAG22_Reflow
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Reflow", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_338";

                // getMethod is set to null, so this class supplies no element getter.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.Reflow_Passed;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_10_Reflow,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_10_Reflow_DESC
                };
                // Added once; a repeat call finds Initialized set and skips the block.
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_Reflow", "Initialize", "Finish");
            return true;
        }
    }
}
