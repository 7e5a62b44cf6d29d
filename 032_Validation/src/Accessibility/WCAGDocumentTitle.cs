using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Indicates that the metadata for this file has been filled in.
    /// </summary>
    class WCAGDocumentTitle : MetadataAccessibility
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGDocumentTitle", "Initialize", "Begin");
            if (!Initialized)
            {
                // Runs once per instance so the WCAG profile key is added only once.
                base.Initialized = true;
                _id = "ACCESS_160";
                // No element list is fetched; the metadata path of the base class drives this
                // check.
                getMethod = null;
                PassedMessage = Properties.Resources.METADATA_PASSED;
                // Empty because this check never reports not applicable.
                NotApplicableMessage = "";
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_2_4,
                  TestName = Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE,
                  Description = Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGDocumentTitle", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Evaluate general metadata values specifically. For this check the metadata always passes.
        /// </summary>
        /// <param name="xmp">A string of xml metadata.</param>
        /// <param name="metaData">The metadata being analyzed.</param>
        /// <param name="resList">The data structure to hold the ValidationResultObject.</param>
        /// <returns>ValidationResult.PASSED.</returns>
        protected override ValidationResult Validate (string xmp, IModelElement metaData, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGDocumentTitle", "Validate", "Begin");
            ActionLogger.GetInstance.Log ("Validation", "WCAGDocumentTitle", "Validate", "Finish");
            return ValidationResult.PASSED;
        }


        #endregion Validator Methods
    }
}
