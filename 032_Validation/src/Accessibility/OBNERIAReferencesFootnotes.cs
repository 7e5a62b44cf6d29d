/*
 * Configures the inherited ReferenceTagsAccessibility check for the OBNERIA references-and-notes
 * checkpoint. Validate is not overridden, so the base logic runs over the link annotations that
 * Initialize sets as getMethod.
 */
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{    
	// <summary> 
	// Reference and footnote accessibility
	// <regdoc>06-005, 15: Reference and footnotes accessibility</regdoc>	
	internal class OBNERIAReferencesFootnotes : ReferenceTagsAccessibility
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAReferencesFootnotes", "Initialize", "Begin");
            // Setup runs once per instance. The id, getMethod, messages and profile must be in
            // place before the inherited Validate is called, and a second call leaves them as they
            // are.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_132";
                // Link annotations are the elements handed to the base check.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.REFERENCES_PASSED;
                NotApplicableMessage = Resources.REFERENCES_NOT_APPLICABLE;

                StandardProfile profileWCAG210_6 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
                    TestName = Resources.OBNERIA_3_7_REFERENCES_NOTES,
                    Description = Resources.OBNERIA_3_7_REFERENCES_NOTES_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, profileWCAG210_6);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAReferencesFootnotes", "Initialize", "Finish");
            return true;
        }        
    }
}
