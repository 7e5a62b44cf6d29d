using CyviDor.Model;
using Validation.Properties;


namespace Validation.Accessibility
{
    /// <summary>
    /// Untagged-content check for OBNERIA 2021, built on the WCAG 2 untagged-elements logic. Artifacts
    /// are the elements it gathers.
    /// </summary>
    class OBNERIA21_UntaggedElementsAccessibility : WCAG2UntaggedElementsAccessibility
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UntaggedElementsAccessibility", "Initialize", "Begin");
            // Initialization runs once, so the OBNERIA_2021 profile key is added a single time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_331";
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Resources.UNTAGGED_PAGE_CONTENT_PASSED;
                NotApplicableMessage = "";
                // Untagged items are reported as one summary count rather than one entry per item,
                // which keeps the log short.
                GenerateDetailedUntaggedLog = false;

                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_1_3, TestName = Resources.WCAG_2_1_3_2, Description = Resources.WCAG_2_1_3_2_TAGGED_CONTENT_TEST_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UntaggedElementsAccessibility", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_UntaggedElementsAccessibility() : base()
        {
        }
    }
}
