/*
 * Sets up the WCAG 2.2 form of the inherited check for tooltip or alternate text on form widgets.
 * On the first Initialize it stores the identifier, form widgets as its element source, messages
 * and a WCAG 2.2 profile.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;

#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_WidgetAnnotationsTooltipOrAlt.
    /// </summary>
    internal class WCAG22_WidgetAnnotationsTooltipOrAlt : WCAG2WidgetAnnotationsTooltipOrAlt
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_WidgetAnnotationsTooltipOrAlt", "Initialize", "Begin");


            // Only an uninitialized instance runs setup, so the profile is added once; every call
            // returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_269";
                getMethod = ValidationUtilities.GetFormWidgets;


                // These messages and the checkpoint, test and description texts are looked up by
                // resource name through ValidationUtilities.ResManager. The category and standard
                // name use generated resource properties.
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");

                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1"),
                    TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM"),
                    Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM_DESC")
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                
            }

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_WidgetAnnotationsTooltipOrAlt", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods

    }
}
