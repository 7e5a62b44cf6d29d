using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Tab-order check for the OBNERIA 2021 checklist, built on the WCAG 2 tab-order logic. Annotations
    /// are the elements it examines.
    /// </summary>
    class OBNERIA21_TabOrder : WCAG2TabOrder
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TabOrder", "Initialize", "Begin");
            // Initialization runs once. A repeat call only logs and returns true, so the profile
            // key is never added twice.
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Resources.TAB_ORDER_NOT_APPLICABLE;
                _id = "ACCESS_329";
                // The test and description come from the PDF/UA tab-order resources, but the
                // checkpoint is filed under the WCAG_2_1_3 entry of OBNERIA 2021.
                StandardProfile standardProfile = new StandardProfile() { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_1_3, TestName = Resources.PDF_UA_7_18_3_TAB_ORDER_TEST, Description = Resources.PDF_UA_7_18_3_TAB_ORDER_TEST_DESC };
                _standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TabOrder", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_TabOrder() : base()
        {
        }
    }
}
