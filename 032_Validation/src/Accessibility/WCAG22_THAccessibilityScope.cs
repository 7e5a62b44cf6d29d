/*
 * Sets up the WCAG 2.2 form of the inherited table-header scope check. On the first Initialize it
 * records the identifier, takes table headers as its elements, sets the messages, chooses how a
 * missing scope is graded and adds a WCAG 2.2 profile.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;



using Validation.Properties;

#endregion //header
namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_THAccessibilityScope.
    /// </summary>
    internal class WCAG22_THAccessibilityScope: WCAG2THAccessibilityScope
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_THAccessibilityScope", "Initialize", "Begin");

            // Later calls skip the block and just return true, so nothing is overwritten or added
            // twice.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_280";
                getMethod = ValidationUtilities.GetTableHeaders;
                PassedMessage = Resources.PASSED_SCOPE; 
                NotApplicableMessage = Resources.NOT_APPLICABLE_SCOPE;
                // This variant sets FAILED as the result for a header with no scope and leaves the
                // grading itself to the base class.
                TreatMissingScopeAs = ValidationResult.FAILED;
                
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.WCAG_2_1_3_1_TABLE_SCOPE,
                    Description = Resources.WCAG_2_1_3_1_TABLE_SCOPE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                
            }
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_THAccessibilityScope", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods
    }

}
