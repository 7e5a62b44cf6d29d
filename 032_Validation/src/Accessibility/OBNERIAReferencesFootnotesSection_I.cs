using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{    
	// <summary> 
	// Reference and footnote accessibility
	// <regdoc>06-005, 15: Reference and footnotes accessibility</regdoc>	
	internal class OBNERIAReferencesFootnotesSection_I : OBNERIAReferencesFootnotes
    {
        /// <summary>
        /// This does not call base.Initialize. It sets Initialized itself, so only the OBNERIA_2018
        /// profile is registered, under its own id.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAReferencesFootnotesSection_I", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_206";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.REFERENCES_PASSED;
                NotApplicableMessage = Resources.REFERENCES_NOT_APPLICABLE;

                StandardProfile profileWCAG210_6 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_I,
                    TestName = Resources.OBNERIA_CHECKPOINT_I6,
                    Description = Resources.OBNERIA_CHECKPOINT_I6_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG210_6);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAReferencesFootnotesSection_I", "Initialize", "Finish");
            return true;
        }
    }
}
