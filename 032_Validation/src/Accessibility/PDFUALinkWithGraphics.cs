/*
 * Asks a person to check links that contain graphics under PDF/UA 1. Initialize sets, once per
 * instance, the id, getMethod (ValidationUtilities.GetLinksWithGraphics), the messages and a
 * PDF_UA_1 profile. The element-level Validate turns each element it receives into one
 * user-verification entry with Matterhorn code 13-002 and a fix object id, and adds the element's
 * alternate text when the element is a tag.
 */
using LoggerLibrary;
using Validation.Utilities;
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    internal class PDFUALinkWithGraphics: AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Link is the only element type reported by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = {
            ElementType.Link
        };
        public PDFUALinkWithGraphics()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "PDFUALinkWithGraphics", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "PDFUALinkWithGraphics", "Finish");
        }

        /// <summary>
        /// The element is not examined for a pass or fail; every call adds one entry and returns
        /// USER_VERIFICATION.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "Validate", "Begin");
            ValidationResult res = ValidationResult.USER_VERIFICATION;
            ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_LINK_WITH_GRAPHICS, tag, "13-002");
            entry.FixObjectId = FixObjectIds.LINK_WITH_GRAPHICS;
            // Only ITag elements supply alternate text here; for any other element AdditionalInfo
            // is left as the helper created it.
            if (tag is ITag)
            {
                entry.AdditionalInfo = ((ITag)tag).GetAltText();
            }
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "Validate", "Finish");
            return res;
        }
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        
        public override ValidatorType Type => ValidatorType.ACCESSIBILITY;

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "Initialize", "Begin");
            // Later calls skip this block, so the profile is registered only once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_101";
                getMethod = new GetTagList(ValidationUtilities.GetLinksWithGraphics);
                PassedMessage = Validation.Properties.Resources.LINK_WITH_GRAPHICS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LINK_WITH_GRAPHICS_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUALinkWithGraphics", "Initialize", "Finish");
            return true;
        }
    }
}
