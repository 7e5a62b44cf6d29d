using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Same TOC checks as the base class, filed under a different checkpoint and id.
    /// </summary>
    class HHSTOCFunctioningSection_I : HHSTOCFunctioning
    {

        /// <summary>
        /// Overrides the base setup fully, so only this checkpoint's profile is registered.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioningSection_I), "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_211";
                StandardProfile sprof = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_I, TestName = Resources.OBNERIA_CHECKPOINT_I5, Description = Resources.OBNERIA_CHECKPOINT_I5_DESC };
                _standardProfiles.Add(Standards.OBNERIA_2018, sprof);
            }

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioningSection_I), "Initialize", "Finish");

            return true;
        }
    }
}
