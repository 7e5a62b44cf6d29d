/*
 * Registers the tab order check under WCAG 2.2 as ACCESS_279. It reuses the validation inherited
 * from WCAG2TabOrder and supplies the annotation collector, the messages and a WCAG2_2 profile.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_TabOrder : WCAG2TabOrder
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TabOrder", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                // The inherited check receives all annotations from this delegate.
                getMethod = new GetTagList(ValidationUtilities.GetAnnotations);
                PassedMessage = Validation.Properties.Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TAB_ORDER_NOT_APPLICABLE;
                _id = "ACCESS_279";

                StandardProfile wcag2Profile = new StandardProfile();
                wcag2Profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2Profile.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2Profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                // The test name and description come from the PDF/UA tab order resources, filed
                // under checkpoint WCAG_2_1_3.
                wcag2Profile.TestName = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST;
                wcag2Profile.Description = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2Profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TabOrder", "Initialize", "Finish");
            return true;
        }
    }
}
