/*
 * Registers the link-annotation check under id ACCESS_267 for the WCAG 2.2 standard. It reuses the
 * WCAG 2 base validator and changes only its setup: the element source, the pass and
 * not-applicable messages, and one standard profile. Initialize does this setup once, and later
 * calls only log and return true.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_LinkAnnotationsContentsOrAltText : WCAG2LinkAnnotationsContentsOrAltText
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_LinkAnnotationsContentsOrAltText", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_267";

                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile();
                standardProfile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                // Unlike the sibling checks, this profile looks up its checkpoint, test and
                // description texts by key through ResManager instead of reading typed resource
                // properties.
                standardProfile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                standardProfile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK");
                standardProfile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK_DESC");
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_LinkAnnotationsContentsOrAltText", "Initialize", "Finish");
            return true;
        }
    }
}
