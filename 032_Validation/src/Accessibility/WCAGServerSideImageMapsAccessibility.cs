namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that link objects with server-side image maps do not use images for navigation without text.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.ServerSideImageMapsAccessibility" />
    internal class WCAGServerSideImageMapsAccessibility : ServerSideImageMapsAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGServerSideImageMapsAccessibility", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag guards the single Add of the WCAG 2.0 profile.
                Initialized = true;
                _id = "ACCESS_76";
                // Link annotations are the elements checked for server-side image maps.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                // The standard name is looked up by resource key at run time, while the other
                // strings are typed properties.
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = Properties.Resources.WCAG_2_2_1;
                stan.TestName = Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS;
                stan.Description = Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS_DESC;
                // This registers the job under the WCAG 2.0 server-side image maps test.
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGServerSideImageMapsAccessibility", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
