/*
 * Registers the table header check under WCAG 2.2 as ACCESS_277. It reuses the validation
 * inherited from WCAG2TableAccessibilityHeaders and supplies the table collector, messages and
 * profile, plus two flags for which kinds of headers to look for.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_TableAccessibilityHeaders : WCAG2TableAccessibilityHeaders
    {
       
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TableAccessibilityHeaders", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_277";
                // The inherited check receives the tables from this delegate.
                getMethod = new GetTagList(ValidationUtilities.GetTables);
                PassedMessage = Validation.Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;

                StandardProfile wcag2Profile = new StandardProfile();
                wcag2Profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2Profile.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2Profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                wcag2Profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS;
                wcag2Profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2Profile);

                // These flags are set inside the one-time setup, so they keep these values after
                // later Initialize calls. Column headers are checked; row headers are not.
                CheckForColHeaders = true;
                CheckForRowHeaders = false;
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TableAccessibilityHeaders", "Initialize", "Finish");
            return true;
        }
    }
}
