/*
 * Flags link annotations whose extended attributes mark them as maps and asks the user to verify
 * each one under the S508 profile. Initialize must run first, because it sets the id, the messages
 * and getMethod, which Validate(IModel) calls to gather the link annotations. Validate(IModel)
 * runs the per-element Validate on each annotation, which appends a user-verify entry for every
 * map. It then folds the per-element results into one status and appends a single passed entry
 * only when nothing was flagged.
 */
using System.Collections.Generic;
using System.Text;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class ServerSideImageMapsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Returned unchanged by GetElementSpecificName and holds the single element type Figure.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Figure };

        public ServerSideImageMapsAccessibility()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "ServerSideImageMapsAccessibility", "Begin");
            // Left false so that the first Initialize call fills in the id, the messages and the
            // profile.
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "ServerSideImageMapsAccessibility", "Finish");
        }


        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Initialize", "Begin");
            // The guard makes repeated calls harmless, since without it a second call would call
            // Add again for the S508 key.
            if(!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_20";
                // Validate(IModel) calls this delegate to get the elements to check, so it must be
                // set before any validation.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;

                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = ValidationUtilities.ResManager.GetString("S508");
                profile.CheckpointName = Properties.Resources.S508_E;
                profile.TestName = Properties.Resources.S508_E_EXISTS;
                profile.Description = Properties.Resources.S508_E_EXSITS_DESC;

                _standardProfiles.Add(Standards.S508, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Initialize", "Finish");
            // Returns true whether or not this call did the setup.
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {      
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Begin");

            ValidationResult ret = ValidationResult.PASSED;
            // The hard cast throws if the element is not an IAnnotation. The 'as' on the next line
            // gives null for attributes that are not link attributes, and such annotations pass.
            IAnnotation link = (IAnnotation)tag;
            ILinkAnnotationExtendedAttributes linkAttribs = ((IExtensibleModelElement)link).GetExtendedAttributes() as ILinkAnnotationExtendedAttributes;
            // Only maps produce an entry here. Other links return PASSED and add nothing, which
            // leaves the passed entry to Validate(IModel).
            if(linkAttribs != null && linkAttribs.IsMap() == true)
            {
                ValidationResultObject resultObj = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.USER_VERIFY_LINK_SERVER_SIDE_IMAGE_MAPS, link, "28-013");
                resList.Add(resultObj);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
                return ValidationResult.USER_VERIFICATION;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
            return ret;
        }

        override public ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Begin");

            ValidationResult ret = ValidationResult.PASSED;

            // A disabled validator adds no entries at all.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // By gathering the methods
            List<IModelElement> elementList = getMethod(model);

            // A null or empty list gives exactly one not-applicable entry and skips the loop.
            if (elementList == null || elementList.Count == 0)
            {
                ValidationResultObject resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            foreach (IModelElement tag in elementList)
            {
                // Dispatches to the per-element override above, which appends its own entries to
                // the same resList.
                ValidationResult res = Validate(tag, ref resList);

                // FAILED is sticky, but USER_VERIFICATION and WARNING overwrite each other, so the
                // later one wins. USER_VERIFICATION then WARNING ends as WARNING, and the reverse
                // order ends as USER_VERIFICATION. In this class the per-element check only
                // returns PASSED or USER_VERIFICATION.
                if (res == ValidationResult.FAILED)
                {
                    ret = ValidationResult.FAILED;
                }
                else if (res == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.USER_VERIFICATION;
                }
                else if (res == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }
            }

            // The passed entry is added once for the whole model, and only when no element raised
            // anything.
            if (ret == ValidationResult.PASSED)
            {
                // return a pass result object
                ValidationResultObject resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
            return ret;
        }
    }
}
