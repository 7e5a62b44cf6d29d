/*
 * Reports the Section 508 client-side image map check as not applicable whenever it is enabled,
 * without looking at the document. Initialize registers the Section 508 profile once. Validate
 * returns SKIPPED when disabled; otherwise it appends a single not-applicable entry and returns
 * NOT_APPLICABLE.
 */
using CyviDor;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class ClientSideImageMapsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Initialize", "Begin");

            if (!Initialized)
            {
                // Unlike the other checks here, this one sets no list source and no passed or
                // not-applicable messages; Validate uses a fixed resource message instead.
                Initialized = true;

                _id = "ACCESS_24";


                var warp = new StandardProfile()
                           {
                               StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                               StandardName = Resources.S508,
                               CheckpointName = Resources.S508_F,
                               TestName = Resources.S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE,
                               Description = Resources.S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE_DESC
                           };

                _standardProfiles.Add(Standards.S508, warp);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(CyviDor.Model.IModel model, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Begin");

            var ret = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The model is never read, so every enabled run adds exactly one entry regardless of
            // the document's content.
            var resultObj = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.NOT_APPLICABLE_CLIENT_SIDE_IMAGE_MAPS);
            resList.Add(resultObj);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", this.GetType().Name, "Validate", "Finish");
            return ret;
        }
    }
}
