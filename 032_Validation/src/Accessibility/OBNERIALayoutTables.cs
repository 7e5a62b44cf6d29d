/*
 * Fails tables that contain no TH header cell, treating them as layout tables, for the OBNERIA
 * layout-and-formatting checkpoint 2.6 under id ACCESS_115. IsLayoutTable is the single test
 * shared by both entry points. The model-wide Validate fetches tables through getMethod and
 * reports every layout table, while the ITagValidator overload judges one tag at a time.
 * GetElementSpecificName tells callers that the per-tag overload applies to Table elements, and
 * failed entries from both paths carry the LAYOUT_TABLE fix id.
 */
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIALayoutTables : AccessibilityValidatorImpl, ITagValidator
    {
        #region Implementation of IValidator
        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Initialize", "Begin");
            // Setup runs once per instance, so the profile is added only on the first call.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_115";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Resources.OBNERIA_LAYOUT_TABLES_PASSED;
                NotApplicableMessage = Resources.OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE;

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_2_LAYOUT_FORMATTING,
                    TestName = Resources.OBNERIA_2_6_LAYOUT_TABLES,
                    Description = Resources.OBNERIA_2_6_LAYOUT_TABLES_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Initialize", "Finish");
            return true;
        }
        #endregion

        #region Helper methods

        protected bool IsLayoutTable(ITag table)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "IsLayoutTable", "Begin");

            // A table counts as layout when the search for TH elements finds none. A grid built
            // only of TD cells is therefore layout, while a single TH cell is enough to make it a
            // data table.
            var isLayout = !ValidationUtilities.GetElementsOfType(table, ElementType.TH, true).Any();

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "IsLayoutTable", "Finish");
            return isLayout;
        }
        #endregion

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Begin");

            // default is ok
            var result = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var allTables = this.getMethod(model);

            // When there are no tables, one not-applicable entry is added and NOT_APPLICABLE is
            // returned.
            if (!allTables.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            var layoutTables = allTables.Cast<IModelElement>().Where(table => IsLayoutTable(table as ITag)).ToList();
            // When tables exist and each has a header cell, a single summary passed entry is added
            // rather than one entry per table.
            if (!layoutTables.Any())
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // With 2 layout tables among 5, the result is FAILED and exactly 2 failed entries are
            // added, one per layout table; tables with headers add nothing.
            result = ValidationResult.FAILED;

            foreach (IModelElement table in layoutTables)
            {
                var layoutRes = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_LAYOUT_TABLE_FAILED, table);
                layoutRes.FixObjectId = FixObjectIds.LAYOUT_TABLE;
                resList.Add(layoutRes);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
            return result;
        }

        #region ITagValidator
        /// <summary>
        /// This per-tag overload adds an entry only when the tag fails, so a tag with a header cell
        /// leaves resList unchanged. It never reports not applicable or adds a passed entry.
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Begin");

            var result = ValidationResult.PASSED;

            // Uses the same enabled check as the model-wide path and likewise adds nothing when
            // disabled.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            if (IsLayoutTable(tag))
            {
                var layoutRes = ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_LAYOUT_TABLE_FAILED, tag);
                layoutRes.FixObjectId = FixObjectIds.LAYOUT_TABLE;
                resList.Add(layoutRes);
                result = ValidationResult.FAILED;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Lists Table as the only element type this validator handles through the per-tag
        /// overload.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Table };
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "GetElementSpecificName", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTables", "GetElementSpecificName", "Finish");
            // Returns the field's array itself rather than a copy, so a caller that writes into it
            // changes what later calls return.
            return _supportedElements;
        }
        #endregion
    }
}
