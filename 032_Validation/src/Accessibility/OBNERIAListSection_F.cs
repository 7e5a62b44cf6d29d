using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Runs the same list structure checks as OBNERIAList, but reports them under id ACCESS_202 and the
    /// OBNERIA_2018 section F checkpoint.
    /// </summary>
    internal class OBNERIAListSection_F:OBNERIAList
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
            "OBNERIAListSection_F",
            "Initialize", "Begin");
            // Like the base class, sets up only once; the base Initialize is not called, so only
            // the OBNERIA_2018 profile is registered.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_202";
                getMethod = ValidationUtilities.GetLists;
                PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                GenerateDetailedLog = true;
                StandardProfile standard = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_F,
                    TestName = Resources.OBNERIA_CHECKPOINT_F1,
                    Description = Resources.OBNERIA_CHECKPOINT_F1_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, standard);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
        "OBNERIAListSection_F",
        "Initialize", "Finish");
            return true;
        }
    }
}
