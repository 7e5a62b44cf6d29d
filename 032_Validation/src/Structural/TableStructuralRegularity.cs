/*
 * Checks a table element for structural regularity and reports an irregular table as a warning.
 * Initialize fills the base-class state once per instance: the id, the table getter, one
 * structural standard profile and the pass and not-applicable messages. GetElementSpecificName
 * tells callers the validator handles Table elements. Both Validate overloads end in the
 * IModelElement one, which asks TableUtilities whether the table is regular and adds a result
 * entry only when it is not.
 */
using CyviDor.Model;
using System.Collections.Generic;
using LoggerLibrary;


namespace Validation.Structural
{
    // http://xml.coverpages.org/UAAppendixB-AccessibilityStandards-120205.html#Tables
    internal class TableStructuralRegularity : StructuralChildrenValidator, IStructuralValidator, IValidator
    {
        /// <summary>
        /// Table is the only element type this validator declares.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Table };

        public TableStructuralRegularity()
        {
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_BEGIN);
            // The object starts uninitialized, so Initialize must run before the id, getter,
            // profile and messages hold values.
            Initialized = false;
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_FINISH);
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_INITIALIZE, LoggerStrings.LOG_FUNCTION_BEGIN);
            // The flag makes repeat calls do nothing, so the profile is added only once per
            // instance, and true is returned either way.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_15";
                // The base class keeps ValidationUtilities.GetTables as this validator's element
                // getter.
                getMethod = ValidationUtilities.GetTables;
                StandardProfile sp = new StandardProfile() {
                    StandardCategory = Validation.Properties.Resources.STRUCTURAL_CATEGORY,
                    StandardName = Validation.Properties.Resources.STRUCTURAL_STANDARD,
                    CheckpointName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE,
                    TestName = Validation.Properties.Resources.PDF_UA_7_5_TABLES_REGULARITY,
                    Description = Validation.Properties.Resources.PDF_UA_7_5_TABLES_REGULARITY_DESC
                };
                // The profile is keyed by Standards.STRUCTURAL, so each instance holds one
                // structural entry.
                _standardProfiles.Add(Standards.STRUCTURAL, sp);

                PassedMessage = Validation.Properties.Resources.PASSED_TABLE_REGULARITY;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_TABLE_REGULARITY;

            }
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_INITIALIZE, LoggerStrings.LOG_FUNCTION_FINISH);

            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_GET_ELEMENT_SPECIFIC_NAME, LoggerStrings.LOG_FUNCTION_BEGIN);
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_GET_ELEMENT_SPECIFIC_NAME, LoggerStrings.LOG_FUNCTION_FINISH);
            return _supportedElements;
        }

        /// <summary>
        /// The tag is cast to ITag for TableUtilities, so an element that is not an ITag throws
        /// InvalidCastException here.
        /// </summary>
        public ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_VALIDATE, LoggerStrings.LOG_FUNCTION_BEGIN);
            ValidationResult ret = ValidationResult.PASSED;
            TableUtilities tu = new TableUtilities((ITag)tag);
            // A regular table adds nothing to resList and returns PASSED, so callers read a pass
            // from the return value and not from the list.
            if (!tu.IsRegular)
            {
                ValidationResultObject vr = ValidationUtilities.CreateWarningEntry(sID, Validation.Properties.Resources.WARNING_TABLES_REGULARITY, tag);
                // The entry carries the TABLE_NOT_REGULAR fix id.
                vr.FixObjectId = FixObjectIds.TABLE_NOT_REGULAR;
                resList.Add(vr);
                // The finish entry is logged before the early return, so each begin log has a
                // matching finish log on both paths.
                ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_VALIDATE, LoggerStrings.LOG_FUNCTION_FINISH);
                return ValidationResult.WARNING;
            }
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_VALIDATE, LoggerStrings.LOG_FUNCTION_FINISH);
            return ret;
        }

        public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_VALIDATE, LoggerStrings.LOG_FUNCTION_BEGIN);
            // The cast to IModelElement selects the other overload; without it the call would
            // match this ITag overload and recurse without end.
            var ret = Validate((IModelElement)tag, ref resList);
            ActionLogger.GetInstance.Log(LoggerStrings.LOG_MODULE_VALIDATION, LoggerStrings.LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY, LoggerStrings.LOG_FUNCTION_VALIDATE, LoggerStrings.LOG_FUNCTION_FINISH);
            return ret;
        }

    }
}
