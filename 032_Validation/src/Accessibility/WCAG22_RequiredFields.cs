/*
 * Sets up the WCAG 2.2 form of the inherited required-fields check. Initialize only configures it:
 * the check's identifier, form widgets as its element source, its passed and not-applicable
 * messages, and one standard profile under Standards.WCAG2_2. The checking itself comes from the
 * base class.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;

using Validation.Properties;


#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_RequiredFields.
    /// </summary>
    internal class WCAG22_RequiredFields : WCAG2RequiredFields
    {

        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_RequiredFields", "Initialize", "Begin");

            // Only the first call fills these fields, so calling Initialize again neither resets
            // them nor adds the profile a second time; every call returns true.
            if (Initialized == false)
            {
                Initialized = true;
                _id = "ACCESS_309";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.WIDGET_ANNOTATIONS_REQUIRED_PASSED;
                NotApplicableMessage = Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_3_3,
                    TestName = Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS,
                    Description = Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                
            }

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_RequiredFields", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods

    }
}
