/*
 * Runs the inherited form-field tooltip check under OBNERIA_2018 section H with its own id. Its
 * Initialize replaces the parent's without calling it, so only this profile is registered. It
 * keeps the parent's rule that a parent tag's Alt text does not count as a tooltip.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Test performs the OBNERIA Accessibility requirement: 
     * Tooltips are required for all form fields. Verify that objects with the /Subtype /Widget entry, also define the /TU.
     */
    internal class OBNERIAFormFieldsLabelsSection_H : OBNERIAFormFieldsLabels
    {
        #region Validation Methods

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsLabelsSection_H", "Initialize", "Begin");

            // The setup runs once. Later calls only log and return true, so the profile is not
            // added twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_198";

                // Form widgets are the elements this check examines.
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Resources.OBNERIA_FORM_FIELDS_TOOLTIP_PASSED;
                NotApplicableMessage = Resources.OBNERIA_FORM_FIELDS_TOOLTIP_NOT_APPLICABLE;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_H,
                    TestName = Resources.OBNERIA_CHECKPOINT_H2,
                    Description = Resources.OBNERIA_CHECKPOINT_H2_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFormFieldsLabelsSection_H", "Initialize", "Finish");

            return true;
        }

        #endregion
    }
}
