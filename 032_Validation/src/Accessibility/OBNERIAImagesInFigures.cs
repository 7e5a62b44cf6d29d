/*
 * Registers the inherited figure-parent check on images under the OBNERIA 2018 section D
 * checkpoint D1 with id ACCESS_175. The constructor clears Initialized after the base constructor,
 * so the first Initialize call applies this setup: the image getter, the messages, the
 * allowed-parent list and the detailed log.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAImagesInFigures : ImagesAccessibilityFigureParent
    {
        public OBNERIAImagesInFigures() :base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImagesInFigures", "OBNERIAImagesInFigures", "Begin");

            // Forces the flag to false whatever base() left, so the guard in Initialize runs this
            // setup on the first call.
            Initialized = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImagesInFigures", "OBNERIAImagesInFigures", "Finish");
        }

        #region Implementation of IValidator

        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImagesInFigures", "Initialize", "Begin");

            // Later calls skip the block, so the OBNERIA_2018 profile is added only once per
            // instance.
            if (!this.Initialized)
            {
                Initialized = true;

                getMethod = ValidationUtilities.GetImages;
                PassedMessage = Resources.IMAGES_ACCESSIBILITY_PASSED;
                NotApplicableMessage = Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;
                this._id = "ACCESS_175";
                // Copies the inherited allowedParents into _allowedParents; the set of accepted
                // parent types is defined in the base class, not here.
                this._allowedParents = allowedParents;
                GenerateDetailedLog = true;

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_D,
                    TestName = Resources.OBNERIA_CHECKPOINT_D_1,
                    Description = Resources.OBNERIA_CHECKPOINT_D_1_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAImagesInFigures", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
