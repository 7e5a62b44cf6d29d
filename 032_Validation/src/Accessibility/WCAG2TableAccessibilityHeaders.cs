/*
 * Configures the table-header check inherited from TableAccessibilityHeaders as ACCESS_229 for
 * WCAG 2.1. It reads tables through ValidationUtilities.GetTables and registers one profile under
 * Standards.WCAG2_1. It limits the base check to column headers.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2TableAccessibilityHeaders : TableAccessibilityHeaders // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableAccessibilityHeaders", "Initialize", "Begin");
            // Set-up runs once per instance, including the two header flags at the end of the
            // block.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_229";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Validation.Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
                // Column headers are checked and row headers are not. Flip these flags to change
                // which headers the base class looks for.
                CheckForColHeaders = true;
                CheckForRowHeaders = false;
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableAccessibilityHeaders", "Initialize", "Finish");
            return true;
        }
    }
}
