/*
 * Changes only the setup of the inherited tooltip check: Initialize points getMethod at the form
 * widgets, sets the not-applicable message and the ID ACCESS_347, and registers one OBNERIA 2021
 * profile. Validation itself is inherited from OBNERIATooltipsContainRequirements and reads what
 * this method sets.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Reuses the base tooltip check on form widgets and registers it under the OBNERIA 2021 standard
    /// with ID ACCESS_190.
    /// </summary>
    class OBNERIA21_OBNERIATooltipsContainRequirements : OBNERIATooltipsContainRequirements
    {
        /// <summary>
        /// Initialize the validator.
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OBNERIATooltipsContainRequirements", "Initialize", "Begin");
            // This override does not call base.Initialize, so only the setup below runs. The
            // Initialized flag keeps a second call from adding the profile again.
            if (!Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetFormWidgets;

                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                _id = "ACCESS_347";

                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Resources.OBNERIA_SECTION_H,
                    TestName = Resources.OBNERIA_CHECKPOINT_H3,
                    Description = Resources.OBNERIA_CHECKPOINT_H3_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, stp);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OBNERIATooltipsContainRequirements", "Initialize", "Finish");
            return true;
        }
    }
}
