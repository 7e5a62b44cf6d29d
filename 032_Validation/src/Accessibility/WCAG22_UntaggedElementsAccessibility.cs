/*
 * Sets up the WCAG 2.2 form of the inherited untagged-content check. On the first Initialize it
 * stores the identifier, takes artifacts as its elements, sets the messages, turns off detailed
 * untagged logging and adds a WCAG 2.2 profile.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;



using Validation.Properties;

#endregion //header
namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_UntaggedElementsAccessibility.
    /// </summary>
    internal class WCAG22_UntaggedElementsAccessibility : WCAG2UntaggedElementsAccessibility
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_UntaggedElementsAccessibility", "Initialize", "Begin");

            // Setup runs once per instance; later calls only log and return true.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_281";
                // ValidationUtilities.GetArtifacts supplies the elements for the inherited check.
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Resources.UNTAGGED_PAGE_CONTENT_PASSED;
                NotApplicableMessage = "";
                GenerateDetailedUntaggedLog = false; // leave original WCAG2_0 validator to handle reporting in detail
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.WCAG_2_1_3_2,
                    Description = Resources.WCAG_2_1_3_2_TAGGED_CONTENT_TEST_DESC
                };
                // Only the standard name comes from WCAG22_Resources; the checkpoint, test and
                // description come from the shared Resources.
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                
            }

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_UntaggedElementsAccessibility", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods
    }
}
