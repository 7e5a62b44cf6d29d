/*
 * Configures the inherited WCAGRequiredFields check for OBNERIA 2018 section H. Only Initialize is
 * overridden, so validation itself comes from the base class, working on the form widgets set as
 * getMethod.
 */
using CyviDor;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    // <summary> 
    // Validator that checks required form fields
    // </summary>    
    // <regdoc>06-003, 08-001, 08-002, 08-003, 3.2.4 - No automatic change of context</regdoc>
    internal class OBNERIARequiredFields : WCAGRequiredFields
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIARequiredFields", "Initialize", "Begin");
            // The guard keeps a second call from registering the profile again; on either path the
            // method returns true.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_191";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.WIDGET_ANNOTATIONS_REQUIRED_PASSED;
                NotApplicableMessage = Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;

                var profileWCAG20 = new StandardProfile();
                profileWCAG20.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                profileWCAG20.StandardName = Resources.OBNERIA_2018;
                profileWCAG20.CheckpointName = Resources.OBNERIA_SECTION_H;
                profileWCAG20.TestName = Resources.OBNERIA_SECTION_H4;
                profileWCAG20.Description = Resources.OBNERIA_SECTION_H4_DESC;
                // The profile is keyed by Standards.OBNERIA_2018 in _standardProfiles.
                _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG20);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIARequiredFields", "Initialize", "Finish");
            return true;
        }
    }
}
