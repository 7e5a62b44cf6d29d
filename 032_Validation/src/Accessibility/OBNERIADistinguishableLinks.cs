/*
 * Checks OBNERIA 2018 checkpoint C2 on link annotations. Each link whose parent is the document
 * root and that is not hidden fails as an untagged visible annotation, and each link with any
 * other parent goes to the user for verification. Failures are written after all user-verify
 * entries. A not-applicable entry is added when there are no links or when every link is hidden at
 * the root.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class OBNERIADistinguishableLinks : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Initialize", "Begin");
            if (!Initialized)
            {
                // Link annotations are the only elements this check looks at.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                Initialized = true;
                _id = "ACCESS_182";

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_C,
                    TestName = Resources.OBNERIA_CHECKPOINT_C2,
                    Description = Resources.OBNERIA_CHECKPOINT_C2_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Validate", "Begin");
            // Starting at NOT_APPLICABLE lets the final step tell that no link produced an entry.
            ValidationResult result = ValidationResult.NOT_APPLICABLE;

            List<IModelElement> links = getMethod(model);

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            if (!links.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE));
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Failing links are held here and reported after the loop, so their entries follow
            // every user-verify entry in resList.
            List<IModelElement> invalidModels = new List<IModelElement>();

            foreach (var link in links)
            {
                // Not tagged
                if (link.GetParent().GetElementType() == ElementType.Document)
                {
                    // Annotations are listed as a logical structure item by pdf spy but may not be in structure, hence the need to check for IsHidden().
                    if (!(link as IAnnotation).IsHidden())
                    {
                        // Hidden links at the root add nothing and leave the result unchanged.
                        invalidModels.Add(link);
                    }
                }
                // Cannot validate since we are not looking at the object's parents. Ask user to verify
                else
                {
                    // Each tagged link gets its own user-verify entry, and all of them share the
                    // same message.
                    ValidationResultObject resObj = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_C2_USER_VERIFICATION, link);
                    resList.Add(resObj);
                    result = ValidationResult.USER_VERIFICATION;
                }
            }

            foreach (var invalidModel in invalidModels)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(sID, Resources.FAILED_UNTAGGED_VISIBLE_ANNOTATION, invalidModel);
                resObj.FixObjectId = FixObjectIds.LINK_ANNOTATION_UNTAGGED;
                resList.Add(resObj);
                // FAILED is set after the loop, so any untagged visible link wins over
                // USER_VERIFICATION. Two tagged links and one untagged visible link give two
                // user-verify entries, one failed entry and FAILED.
                result = ValidationResult.FAILED;
            }

            // The result is still NOT_APPLICABLE here only when every link sat at the root and was
            // hidden, which gives a second path to a not-applicable entry besides an empty list.
            if (result == ValidationResult.NOT_APPLICABLE)
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE));
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIADistinguishableLinks", "Validate", "Finish");
            return result;
        }
    }
}
