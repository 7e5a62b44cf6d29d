/*
 * Reuses the inherited list-structure check for WCAG 2.0. On the first Initialize call it fills in
 * the identifier, the list collector and the messages, then stores a StandardProfile keyed by
 * Standards.WCAG2_0. Repeated calls return true without changing anything.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that lists are structured properly.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.ListAccessibilityListNumbering" />
    internal class WCAGListAccessibilityListNumbering : ListAccessibilityListNumbering
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGListAccessibilityListNumbering", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is raised before the setup steps, so even a setup that partly fails is
                // never repeated.
                Initialized = true;
                _id = "ACCESS_70";
                getMethod = ValidationUtilities.GetLists;
                PassedMessage = Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                // The checkpoint is the WCAG 2.1.3 resource, while the test name and description
                // come from the PDF/UA list-numbering resources, so reports show that PDF/UA
                // wording under the WCAG checkpoint.
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING;
                stan.Description = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGListAccessibilityListNumbering", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
