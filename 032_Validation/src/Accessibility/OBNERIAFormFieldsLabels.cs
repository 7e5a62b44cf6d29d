using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Test performs the OBNERIA Accessibility requirement: 
     * Tooltips are required for all form fields. Verify that objects with the /Subtype /Widget entry, also define the /TU.
     */
    internal class OBNERIAFormFieldsLabels : WidgetAnnotationsTooltipOrAlt
    {
        #region Validation Methods

        /// <summary>
        /// The inherited tooltip check is applied to form widgets under OBNERIA. Base Initialize is
        /// not called, so the id and getter are set here.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsLabels", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_139";

                // The inherited check reads only what this getter returns, so non-widget
                // annotations are never examined.
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.OBNERIA_FORM_FIELDS_TOOLTIP_PASSED;
                NotApplicableMessage = Resources.OBNERIA_FORM_FIELDS_TOOLTIP_NOT_APPLICABLE;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_6_FORM_FIELDS,
                    TestName = Resources.OBNERIA_6_1_FORM_FIELDS_TOOLTIP,
                    Description = Resources.OBNERIA_6_1_FORM_FIELDS_TOOLTIP_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsLabels", "Initialize", "Finish");

            return true;
        }

        #endregion

        // Tooltips are required: the parent tag's Alt text does not stand in for one.
        protected override bool AcceptsParentAlt { get { return false; } }
    }
}
