/*
 * Turns every table the model reports into a manual check. Initialize points getMethod at
 * ValidationUtilities.GetTables. When the validator is enabled, Validate fetches the tables and
 * adds one user-verification entry per table. With no tables it reports not applicable; otherwise
 * the result is always USER_VERIFICATION and no passed entry is added.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA Visual Table Layout
    /// 
    /// This determines whether a table is laid out in a visual manner.
    /// 
    /// This presents user verification results for each table.
    /// 
    /// </summary>
    class OBNERIAVisualTableLayout : AccessibilityValidatorImpl
    {
        private ElementType[] _supportedElements =
        {
            ElementType.Table
        };

        /// <summary>
        /// The setup runs once; repeated calls only log and return true. No PassedMessage is set,
        /// because Validate never writes a passed entry.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Initialize", "Begin");

            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Initialize", "Finish");
                return true;
            }
            
            Initialized = true;
            _id = "ACCESS_184";
            getMethod = ValidationUtilities.GetTables;
            NotApplicableMessage = Validation.Properties.Resources.OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE;

            StandardProfile sProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA_2018,
                CheckpointName = Resources.OBNERIA_SECTION_E,
                TestName = Resources.OBNERIA_CHECKPOINT_E2,
                Description = Resources.OBNERIA_CHECKPOINT_E2_DESC
            };

            _standardProfiles.Add(Standards.OBNERIA_2018, sProfile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Initialize", "Finish");

            return true;
        }

       public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Validate", "Begin");

            // Fixed result: whenever at least one table exists, the outcome is user verification.
            ValidationResult res = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> list = getMethod(model);

            // Check if Tables Tag is present
            if (!list.Any())
            {
                // An empty list yields a single not-applicable entry and NOT_APPLICABLE instead of
                // user verification.
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));

                ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            // The foreach casts each element to ITag, and each table gets its own entry pointing
            // at it. For example, three tables give three entries.
            foreach (ITag tag in list)
            {
                ValidationResultObject newResObj = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.OBNERIA_USER_VERIFY_VISUAL_LAYOUT, tag);
                resList.Add(newResObj);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAVisualTableLayout", "Validate", "Finish");
            return res;
        }
    }
}
