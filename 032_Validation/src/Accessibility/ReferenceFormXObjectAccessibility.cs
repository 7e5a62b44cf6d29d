/*
 * Fails every form XObject that is a reference XObject under PDF/UA-1, adding one failed entry per
 * such object. Initialize installs the fetch delegate, the messages and the profile once. Validate
 * then fetches form XObjects from the model and reports not applicable when there are none, passed
 * when none is a reference, and failed otherwise.
 */
using System.Linq;
using System.Collections.Generic;

using CyviDor.Model;

using Validation.Properties;

using LoggerLibrary;

namespace Validation.Accessibility
{
    #region ReferenceFormXObjectAccessibility class
    internal class ReferenceFormXObjectAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Constructor
        public ReferenceFormXObjectAccessibility()
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "ReferenceFormXObjectAccessibility", "Begin");

            // Initialize checks this flag, so its first call does the setup and later calls only
            // log.
            Initialized = false;

            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "ReferenceFormXObjectAccessibility", "Finish");
        }
        #endregion

        #region Implementation of IValidator
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;

                this._id = "ACCESS_51";
                // Validate calls this delegate to collect candidates, so Initialize must run
                // before Validate.
                base.getMethod         = ValidationUtilities.GetFormXObjects;
                this.PassedMessage     = Resources.REFERENCE_FORMXOBJECTS_PASSED;
                this.NotApplicableMessage = Resources.REFERENCE_FORMXOBJECTS_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName     = Resources.PDF_UA_1,
                    CheckpointName   = Resources.PDF_UA_7_20_XOBJECTS,
                    TestName         = Resources.PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS,
                    Description      = Resources.PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Validate", "Begin");

            ValidationResult vr = ValidationResult.PASSED;

            // A disabled validator returns without adding any entry.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Validate", "Finish");

                return ValidationResult.SKIPPED;
            }

            List<IModelElement> formXObjects = base.getMethod(model);

            // A null list and an empty list both give one not-applicable entry.
            if (formXObjects == null || formXObjects.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(this.sID, NotApplicableMessage);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

		    // Cast requires every fetched element to implement IFormXObject, because LINQ throws
		    // InvalidCastException otherwise. ToList materialises the filtered set, so the count
		    // and the loop below read the same objects.
		    var referenceFormXObjects = formXObjects.Cast<IFormXObject>().Where(formXObject => formXObject.IsRef()).ToList();
            
            // A document whose form XObjects are all non-reference passes with a single passed
            // entry.
            if(referenceFormXObjects.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(this.sID, PassedMessage);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Validate", "Finish");

                return ValidationResult.PASSED;
            }

            // Adds one failed entry per reference XObject, each pointing at that object and
            // carrying the code "30-001". For example, two reference XObjects give two entries and
            // FAILED. No passed entry is added on this path.
            foreach(var referenceFormXObject in referenceFormXObjects)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID, Resources.REFERENCE_FORMXOBJECTS_FAILED, referenceFormXObject, "30-001");
                resList.Add(resObj);

                vr = ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "ReferenceFormXObjectAccessibility", "Validate", "Finish");

            return vr;
        }
        #endregion
    }
    #endregion
}
