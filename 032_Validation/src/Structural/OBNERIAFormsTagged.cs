/*
 * Sets up a structural check with id Struct_69 whose elements come from GetFormWidgets, with
 * allowed parents taken from allowedParents. It registers one accessibility profile under OBNERIA
 * 2018, section H, checkpoint H1. Setup runs once, guarded by Initialized, and every call returns
 * true.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    internal class OBNERIAFormsTagged : FormAnnotationsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAFormsTagged", "Initialize", "Begin");

            // Without this guard, a second call would run Add on _standardProfiles again with the
            // same key.
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetFormWidgets;
                _allowedParents = allowedParents;
                PassedMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _id = "Struct_69";

                StandardProfile obneriaProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_H,
                    TestName = Resources.OBNERIA_CHECKPOINT_H1,
                    Description = Resources.OBNERIA_CHECKPOINT_H1_DESC
                };

                // The key is the standard that matches the StandardName chosen above.
                _standardProfiles.Add(Standards.OBNERIA_2018, obneriaProfile);

                MatterhornIndex = "28-010"; //Form fields must be nested in a form tag
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAFormsTagged", "Initialize", "Finish");
            return true;
        }
    }
}
