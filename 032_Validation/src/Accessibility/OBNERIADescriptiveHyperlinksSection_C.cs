/*
 * Replaces the parent's Initialize without calling it, so the inherited link check gets its own id
 * and is listed under OBNERIA 2018 section C only.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Registers the descriptive-hyperlinks check for the 2018 OBNERIA profile, section C.
    /// </summary>
    internal class OBNERIADescriptiveHyperlinksSection_C : OBNERIADescriptiveHyperlinks
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADescriptiveHyperlinksSection_C", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_196";
                // The source and messages are repeated from the parent because the parent's
                // Initialize is not called here.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_C,
                    TestName = Resources.OBNERIA_CHECKPOINT_C3,
                    Description = Resources.OBNERIA_CHECKPOINT_C3_DESC
                };

                // The parent's OBNERIA key is not added for this class, so this validator and its
                // parent sit under different standard keys.
                _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADescriptiveHyperlinksSection_C", "Initialize", "Finish");
            return true;
        }
    }
}
