using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Represents the 'TrapNet Annotation' accessibility
    /// </summary>
    class TrapNetAccessibility : AccessibilityValidatorImpl
    {
        #region contructors
        /// <summary>
        ///  initializes a new instance of <see cref="TrapNetAccessibility"/>
        /// </summary>
        public TrapNetAccessibility()
        {
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "TrapNetAccessibility", "Begin");
            
            Initialized = false;

            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "TrapNetAccessibility", "Finish");
        }
        #endregion

        #region fields
        private const string TrapNet = "TrapNet";
        /// <summary>
        /// The element types this validator applies to, returned by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = new[] { ElementType.Annotation };
        #endregion

        #region initialization
        /// <summary>
        /// Initialize variables for this Validation.
        /// </summary>
        /// <returns>
        /// Returns true.
        /// </returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Initialize", "Begin");
            
            // Returning early keeps the PDF/UA profile from being added twice to
            // _standardProfiles.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            // setup all the data fields

            // getMethod is used to get all the IAnnotations to iterate over for validation
            getMethod = new GetTagList(ValidationUtilities.GetAnnotations);
            // These messages are shown in the UI.
            PassedMessage = Properties.Resources.TRAPNET_PASSED;

            _id = "ACCESS_16";

            // Setup standards information
            StandardProfile pdfuaStandardValues = new StandardProfile();
            pdfuaStandardValues.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
            pdfuaStandardValues.StandardName = Properties.Resources.PDF_UA_1;
            pdfuaStandardValues.CheckpointName = Properties.Resources.PDF_UA_7_18_2;
            pdfuaStandardValues.TestName = Properties.Resources.PDF_UA_7_18_2_TRAP_NET;
            pdfuaStandardValues.Description = Properties.Resources.PDF_UA_7_18_2_TRAP_NET_DESC;
            _standardProfiles.Add(Standards.PDF_UA_1, pdfuaStandardValues);
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Initialize", "Finish");
            return true;
        }
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "GetElementSpecificName", "Begin");
            
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        #endregion

        #region validation
        /// <summary>
        /// Checks if a <see cref="IModelElement"/> passes the necessary accessibility test
        /// </summary>
        /// <returns> 
        /// Returns a <see cref="ValidationResult"/> if 
        /// 1)
        /// ValidationResult.PASSED - The Annotation is a not TrapNet Annotation  
        /// 2)
        /// ValidationResult.FAILED - The Annotation is a TrapNet Annotation.
        /// 3)
        /// ValidationResult.PASSED - The document does not contain any Annotations.
        /// </returns>
        /// <param name="model">Any <see cref="IModelElement"/></param>
        /// <param name="resList">reference to result list that associating <see cref="IModel"/> items with this validation model</param>
        /// <returns>The result for this test</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Validate", "Begin");

            ValidationResult retVal = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            var els = getMethod.Invoke(model);
            // An empty or null annotation list counts as passing, not as not applicable.
            if (els == null || els.Count == 0)
            {
                ValidationResultObject resultEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultEntry);

                ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            // The subtype match is exact and case-sensitive, so only "TrapNet" is rejected.
            List<IModelElement> TrapNetAnnotations = els.Cast<IAnnotation>().Where(annotation => annotation.GetSubtype() == TrapNet).Select(annotation => (IModelElement)annotation).ToList();

            // If there are TrapNet Annotations return FAILED.
            if (TrapNetAnnotations.Count() != 0)
            {
                // One failed entry is added per TrapNet annotation, all with the same message.
                foreach (IModelElement TrapNetAnnotation in TrapNetAnnotations)
                {
                    ValidationResultObject resultEntry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_TRAP_NET, TrapNetAnnotation, "28-007");
                    resList.Add(resultEntry);
                }

                retVal = ValidationResult.FAILED;
            }

            // This entry is added only when no TrapNet annotation was found, so each run adds
            // either one passed entry or the failed entries.
            if (retVal == ValidationResult.PASSED)
            {
                ValidationResultObject resultEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "TrapNetAccessibility", "Validate", "Finish");
            return retVal;
        }
        #endregion
    }
}
