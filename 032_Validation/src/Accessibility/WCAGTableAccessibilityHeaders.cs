/*
 * Configures the inherited table-headers check for WCAG 2.0 checkpoint 2.1.3 on its first
 * Initialize call, using the table collector and the cells-have-headers messages. After
 * registering the StandardProfile, it sets which header kinds are checked: column headers on, row
 * headers off. Later calls leave all settings untouched and return true.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that tables have headers.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.TableAccessibilityHeaders" />
    internal class WCAGTableAccessibilityHeaders : TableAccessibilityHeaders
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGTableAccessibilityHeaders", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is set first, so the block runs at most once, even after a throw inside
                // it.
                Initialized = true;
                _id = "ACCESS_78";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS;
                stan.Description = Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);

                // These two flags are set after the profile is added. If that Add throws, they
                // keep whatever values they had before.
                CheckForColHeaders = true;
                CheckForRowHeaders = false;
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGTableAccessibilityHeaders", "Initialize", "Finish");
            return true;
        }
        #endregion    
    }
}
