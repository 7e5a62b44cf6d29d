/*
 * Registers the inherited link-annotation structure check for the OBNERIA 2018 section C
 * checkpoint C1 under id ACCESS_172. Initialize sets the link-annotation getter, the messages, the
 * allowed-parent list, the profile and the MatterhornIndex value "28-011"; the checking logic is
 * inherited.
 */
using CyviDor.Model;
using Validation.Structural;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIALinkAnnotsWithLinkText : LinkAnnotationsStructural
    {

        #region Implementation of IValidator

        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALinkAnnotsWithLinkText", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_172";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOT_TEXT_IN_LINK_TAG_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // Copies the inherited allowedParents list; the accepted parent types are defined
                // in the base class.
                _allowedParents = allowedParents;

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_C,
                    TestName = Resources.OBNERIA_CHECKPOINT_C1,
                    Description = Resources.OBNERIA_CHECKPOINT_C1_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);

                // Assigned inside the guard together with the profile, so it is set on the first
                // Initialize call and left unchanged by later ones.
                MatterhornIndex = "28-011";
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALinkAnnotsWithLinkText", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
