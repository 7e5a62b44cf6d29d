/*
 * Sets up the inherited link-annotation check, which looks for contents or alternative text on
 * links, for OBNERIA 2021. Initialize sets the identifier, the link-annotation getter, the
 * messages and a standard profile once, behind the Initialized flag, and returns true on each
 * call.
 */
using System.Resources;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Checks that link annotations carry contents or alternative text, reporting under OBNERIA 2021.
    /// </summary>
    internal class OBNERIA21_LinkAnnotationsContentsOrAltText : WCAG2LinkAnnotationsContentsOrAltText
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkAnnotationsContentsOrAltText", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_318";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Validation.Properties.Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
                // Unlike the other profile fields, the checkpoint, test name and description are
                // read by string key through ValidationUtilities.ResManager. The key names must
                // therefore match entries in its resources exactly, with no compile-time check.
                profile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                profile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK");
                profile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK_DESC");
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkAnnotationsContentsOrAltText", "Initialize", "Finish");
            return true;
        }
    }
}
