/*
 * Checks each file attachment annotation returned by the lookup for non-blank F, UF and Desc
 * entries. Initialize selects the annotation lookup, messages and PDF/UA-1 embedded-files profile.
 * The model-level Validate fetches the annotations, runs the per-annotation Validate on each one,
 * and merges the resulting entries in order. Per-annotation checks run through
 * PDFLibraryDispatcher when one is set, otherwise on the calling thread. A run with no failures
 * ends with one passed entry; a model with no such annotations gets one not-applicable entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUAEmbeddedFiles : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Private Member Variables
        /// <summary>
        /// Annotation is the only element kind listed. GetElementSpecificName hands out this array
        /// instance itself.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Annotation };
        #endregion

        #region Constructor
        /// <summary>
        /// Starts uninitialized so that the first Initialize call performs the setup.
        /// </summary>
        public PDFUAEmbeddedFiles ()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "PDFUAEmbeddedFiles", LoggerLibrary.LogItem.EventType.BEGIN);
            this.Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "PDFUAEmbeddedFiles", LoggerLibrary.LogItem.EventType.END);
        }
        #endregion

        #region IInitialize Interface Implementation
        /// <summary>
        /// The Initialized guard stops a second call from resetting the lookup or adding the
        /// profile again. The model-level Validate calls the getMethod set here.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAEmbeddedFiles).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_148";

                getMethod = ValidationUtilities.GetFileAttachmentAnnotations;
                PassedMessage = Properties.Resources.FILE_ATTACHMENT_ANNOTS_PASSED;
                NotApplicableMessage = Properties.Resources.FILE_ATTACHMENT_ANNOTS_NOT_APPLICABLE;

                var profile = new StandardProfile ();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Properties.Resources.PDF_UA_7_11_EMBEDDED_FILES;
                profile.TestName = Properties.Resources.PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS;
                profile.Description = Properties.Resources.PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS_DESC;
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);

            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAEmbeddedFiles).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }
        #endregion

        #region IValidator Interface Implementation
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAEmbeddedFiles).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.BEGIN);
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAEmbeddedFiles).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.END);
            return _supportedElements;
        }
        #endregion

        #region ITagValidator Interface Implementation
        /// <summary>
        /// Checks the three keys independently, so one annotation can add up to three failed
        /// entries, each naming its key and tagged 21-001. A key counts as missing when the lookup
        /// returns false or the value is null, empty or whitespace. The result is FAILED if any key
        /// is missing; otherwise it is PASSED and no entry is added.
        /// </summary>
        public ValidationResult Validate(IAnnotation annot, List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            var ret = ValidationResult.PASSED;
            string F = String.Empty;
            string UF = String.Empty;
            string Desc = String.Empty;
            if (!ActionUtilitiesObj.GetFileAttachmentAnnotAttribute(annot, "F", ref F) || String.IsNullOrWhiteSpace(F))
            {
                var entry = ValidationUtilities.CreateFailedEntry(sID, String.Format(Properties.Resources.FILE_ATTACHMENT_ANNOTS_FAILED_KEY_MISSING, "F"), annot, "21-001");
                resList.Add(entry);
                ret = ValidationResult.FAILED;
            }
            if (!ActionUtilitiesObj.GetFileAttachmentAnnotAttribute(annot, "UF", ref UF) || String.IsNullOrWhiteSpace(UF))
            {
                var entry = ValidationUtilities.CreateFailedEntry(sID, String.Format(Properties.Resources.FILE_ATTACHMENT_ANNOTS_FAILED_KEY_MISSING, "UF"), annot, "21-001");
                resList.Add(entry);
                ret = ValidationResult.FAILED;
            }
            if (!ActionUtilitiesObj.GetFileAttachmentAnnotAttribute(annot, "Desc", ref Desc) || String.IsNullOrWhiteSpace(Desc))
            {
                var entry = ValidationUtilities.CreateFailedEntry(sID, String.Format(Properties.Resources.FILE_ATTACHMENT_ANNOTS_FAILED_KEY_MISSING, "Desc"), annot, "21-001");
                resList.Add(entry);
                ret = ValidationResult.FAILED;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return ret;
        }

        #endregion

        #region IValidator Interface Implementation
        /// <summary>
        /// Returns SKIPPED when disabled and NOT_APPLICABLE when there are no annotations. It
        /// returns FAILED if any annotation fails, and PASSED otherwise.
        /// </summary>
        public override ValidationResult Validate (IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            var ret = ValidationResult.PASSED;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> annotations = getMethod(model);
            if (!annotations.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.NOT_APPLICABLE;
            }

            // Each annotation's entries go into a fresh list and are appended once its check
            // returns. This keeps resList in annotation order and touches it only on this thread.
            foreach (IModelElement modelElement in annotations)
            {
                List<ValidationResultObject> tmp = new List<ValidationResultObject>();
                // With a dispatcher, Invoke at Send priority runs the check on the dispatcher's
                // thread and blocks until it finishes. As a result, tmp and ret are complete
                // before the AddRange below; the lambda writes ret through the closure.
                if (PDFLibraryDispatcher != null)
                    PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                    {
                        // ret only ever moves from PASSED to FAILED, so one failing annotation
                        // fixes the overall result.
                        if (Validate(modelElement as IAnnotation, tmp) == ValidationResult.FAILED)
                            ret = ValidationResult.FAILED;
                    }));
                else
                {
                    if (Validate(modelElement as IAnnotation, tmp) == ValidationResult.FAILED)
                        ret = ValidationResult.FAILED;
                }
                resList.AddRange(tmp);
            }

            // The passed entry is added only when no annotation failed, so failed entries and the
            // passed entry never appear together.
            if (ret == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAEmbeddedFiles).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return ret;
        }
        #endregion
    }
}
