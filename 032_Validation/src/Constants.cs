using System.Diagnostics;

namespace Validation
{
    /// <summary>
    /// Names shared by the validation code: the library name its log calls give, the log events,
    /// Matterhorn failure conditions and the atom of an unknown action type.
    /// </summary>
    internal static class Constants
    {
        public const string APP_NAME = "Validation";
        public const string LOG_BEGIN = "Begin";
        public const string LOG_FINISH = "Finish";
        public const string ERROR_CODE_24_001 = "24-001";
        public const string ERROR_CODE_28_005 = "28-005";
        public const string UNKNOWN_SUBTYPE = "Unknown";
    }

    /// <summary>
    /// The library and calling type named in log calls.
    /// </summary>
    internal static class AssemblyReferenceClass
    {
        public static string AssemblyName
        {
            get { return typeof(AssemblyReferenceClass).Assembly.GetName().Name; }
        }

        /// <summary>
        /// Full name of the type whose code reads this property.
        /// </summary>
        public static string GetFullTypeName
        {
            get { return new StackFrame(1).GetMethod()?.DeclaringType?.FullName; }
        }
    }

    /// <summary>
    /// Method and event names given to log calls.
    /// </summary>
    internal static class ActionLoggerConstants
    {
        public const string Begin = "Begin";
        public const string Finish = "Finish";
        public const string Constructor = "Constructor";
        public const string Initialize = "Initialize";
        public const string Validate = "Validate";
        public const string GetElementSpecificName = "GetElementSpecificName";
        public const string HandleFileAttachment = "HandleFileAttachment";
        public const string HandleGenericMultimedia = "HandleGenericMultimedia";
        public const string HandleMovie = "HandleMovie";
        public const string HandleRichMedia = "HandleRichMedia";
        public const string HandleScreen = "HandleScreen";
        public const string HandleSound = "HandleSound";
    }

    /// <summary>
    /// Module, class and function names given to log calls.
    /// </summary>
    internal static class LoggerStrings
    {
        public const string LOG_MODULE_VALIDATION = "Validation";
        public const string LOG_CLASS_VALIDATION_TABLE_STRUCTURAL_REGULARITY = "TableStructuralRegularity";
        public const string LOG_FUNCTION_BEGIN = "Begin";
        public const string LOG_FUNCTION_FINISH = "Finish";
        public const string LOG_FUNCTION_INITIALIZE = "Initialize";
        public const string LOG_FUNCTION_VALIDATE = "Validate";
        public const string LOG_FUNCTION_GET_ELEMENT_SPECIFIC_NAME = "GetElementSpecificName";
    }
}
