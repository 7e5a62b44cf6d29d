/*
 * Configures the WCAG 2.1 link alternative-text check on top of
 * WCAGLinkAnnotationsContentsOrAltText. It picks the link-annotation lookup, the messages and one
 * profile.
 */
using System.Text;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2LinkAnnotationsContentsOrAltText : WCAGLinkAnnotationsContentsOrAltText
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2LinkAnnotationsContentsOrAltText", "Initialize", "Begin");

            // Runs on the first call only, so the profile is added once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_222";

                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.Resources.WCAG2_1;
                // These three texts are fetched by key string through
                // ValidationUtilities.ResManager instead of the typed Resources properties. The
                // compiler does not check these keys, so a renamed or misspelled key is not caught
                // at build time.
                profile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                profile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK");
                profile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK_DESC");
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2LinkAnnotationsContentsOrAltText", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
