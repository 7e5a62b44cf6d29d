/*
 * Holds one validation result as strings. Every property gets a non-null default in the
 * constructor, so an entry can be written out before all its fields are filled.
 */
using LoggerLibrary;

namespace Validation
{
    /// <summary>
    /// Encapsulates a set of strings describing a single validation result.
    /// </summary>
    class ValidationResultPrint
    {
        /// <summary>
        /// Encapsulates a ValidationResultPrint object.
        /// </summary>
        public ValidationResultPrint()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(ValidationResultPrint), nameof(ValidationResultPrint), "Begin");
            ValidatorId = string.Empty;
            // Result starts as the text of ValidationResult.NOT_TESTED, so an entry that is never
            // updated reads as not tested rather than blank.
            Result = ValidationResult.NOT_TESTED.ToString();
            Description = string.Empty;
            Comment = string.Empty;
            PageNum = string.Empty;
            ElementPath = string.Empty;
            ActionLogger.GetInstance.Log("Validation", nameof(ValidationResultPrint), nameof(ValidationResultPrint), "Finish");
        }
        public string ValidatorId { get; set; }
        public string Result { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string PageNum { get; set; }
        public string ElementPath { get; set; }
    }
}
