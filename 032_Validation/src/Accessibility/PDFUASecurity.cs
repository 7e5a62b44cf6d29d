/*
 * Checks one PDF/UA-1 security rule on the whole document (element type Doc). Validate asks
 * ActionUtilitiesObj.IsAccessibilityFlagOn about the model and adds one failed entry when the
 * answer is no, or one passed entry otherwise. When PDFLibraryDispatcher is set, the check runs on
 * that dispatcher; otherwise it runs on the caller's thread. Initialize fills in the id, the
 * messages and the PDF/UA-1 standard profile once per instance.
 */
using System.Collections.Generic;
using Logger = LoggerLibrary.ActionLogger;
using CyviDor;

namespace Validation.Accessibility
{
    class PDFUASecurity : Validation.Accessibility.AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Doc is the only element type this check covers, and GetElementSpecificName returns this
        /// same array.
        /// </summary>
        protected CyviDor.Model.ElementType[] _supportedElements = { CyviDor.Model.ElementType.Doc };

        public PDFUASecurity()
        {
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "PDFUASecurity", "Begin");
            // Initialized is cleared here so that the first Initialize call fills in the
            // configuration.
            Initialized = false;
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "PDFUASecurity", "Finish");
        }

        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "Initialize", "Begin");
            // The guard makes repeated Initialize calls harmless: the id, messages and profile are
            // set once per instance, and the profile is added to _standardProfiles only the first
            // time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_149";
                getMethod = ValidationUtilities.GetFileAttachmentAnnotations;
                this.PassedMessage = Validation.Properties.Resources.PDFUA_SECURITY_ACCESSIBILITY_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.PDFUA_SECURITY_ACCESSIBILITY_NOT_APPLICABLE;


                // This profile files the check under the PDF/UA-1 security checkpoint and is
                // stored under the PDF_UA_1 standard key.
                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_16_SECURITY;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUASecurity", "Initialize", "Finish");
            // Returns true on every call, whether or not this call did the setup.
            return true;
        }

        public CyviDor.Model.ElementType[] GetElementSpecificName()
        {
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "GetElementSpecificName", "Begin");
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log("Validation", "PDFUASecurity", "Validate", "Begin");

            ValidationResult retVal = ValidationResult.PASSED;

            // A disabled check adds nothing to resList and reports SKIPPED.
            if (!Enabled)
            {
                Logger.GetInstance.Log("Validation", "PDFUASecurity", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // resultObj is set only when the flag check fails and stays null on a pass, so it is
            // added only under the FAILED branch below.
            ValidationResultObject resultObj = null;
            if (PDFLibraryDispatcher != null)
            {
                // Dispatcher.Invoke is synchronous, so the lambda's writes to resultObj and retVal
                // are finished before the code below reads them. Send is the highest dispatcher
                // priority.
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(() =>
                {
                    if (!ActionUtilitiesObj.IsAccessibilityFlagOn(model))
                    {
                        resultObj = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.PDFUA_SECURITY_ACCESSIBILITY_FAILED,
                            model.GetDoc(), "26-002");
                        retVal = ValidationResult.FAILED;
                    }
                }));
            }
            else
            {
                // This is the same flag check, run directly on the current thread when no
                // dispatcher is set.
                if (!ActionUtilitiesObj.IsAccessibilityFlagOn(model))
                {
                    resultObj = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.PDFUA_SECURITY_ACCESSIBILITY_FAILED,
                        model.GetDoc(), "26-002");
                    retVal = ValidationResult.FAILED;

                }
            }
            // Each enabled run adds exactly one entry: either the failed entry built above or a
            // new passed entry.
            if (retVal == ValidationResult.FAILED)
            {
                resList.Add(resultObj);
            }

            if (retVal == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, this.PassedMessage));
            }

            Logger.GetInstance.Log("Validation", "PDFUASecurity", "Validate", "Finish");
            return retVal;

        }
    }
}
