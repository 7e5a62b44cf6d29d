/*
 * Supplies the id, link-annotation source, messages and OBNERIA profile that the inherited
 * contents-or-alt-text check needs, all set once behind the Initialized guard.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Registers the inherited link-annotation contents or alt-text check under OBNERIA master
    /// requirement 1.8.
    /// </summary>
    internal class OBNERIADescriptiveHyperlinks : LinkAnnotationsContentsOrAltText
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADescriptiveHyperlinks", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_110";
                // getMethod feeds the inherited check with the model's link annotations, while the
                // check logic itself lives in the base class.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS,
                    Description = Resources.OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS_DESC
                };

                // Only the OBNERIA key is added here. The 2018 profile is registered by the
                // section C subclass, whose Initialize replaces this one.
                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADescriptiveHyperlinks", "Initialize", "Finish");
            return true;
        }
    }
}
