/*
 * Sends each table of contents in the model to manual review and never fails it. Initialize must
 * run before Validate: the first call sets the id and registers one standard profile, and later
 * calls change nothing. Validate returns SKIPPED when disabled. When the model has no TOC element,
 * it adds one not-applicable entry and returns NOT_APPLICABLE. Otherwise each TOC gets a
 * page-number review entry, plus a links review entry when Link annotations sit inside it, and the
 * result is USER_VERIFICATION.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class HHSTOCFunctioning : AccessibilityValidatorImpl, IValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Initialize", "Begin");

            // The Initialized guard makes a repeated call a no-op, so the profile is registered
            // once under this standard.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_129";
                StandardProfile sprof = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA, CheckpointName = Resources.OBNERIA_2_LAYOUT_FORMATTING, TestName = Resources.OBNERIA_2_8_TOC_FUNCTIONING, Description = Resources.OBNERIA_2_8_TOC_FUNCTIONING_DESC };
                _standardProfiles.Add(Standards.OBNERIA, sprof);
            }

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Validate", "Begin");
            ValidationResult resValueToReturn = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Every TOC element in the model is collected here, and each one is handled separately
            // in the loop below.
            var results = ValidationUtilities.GetElementsOfType(model, ElementType.TOC);

            if (!results.Any())
            {
                var naRes = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.OBNERIA_TOC_NOT_APPLICABLE);
                resList.Add(naRes);
                ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Validate", "Finish");
                return resValueToReturn;
            }

            // Once any TOC exists, the result stays USER_VERIFICATION whether or not links are
            // found; nothing in this check produces FAILED.
            resValueToReturn = ValidationResult.USER_VERIFICATION;

            foreach (ITag element in results)
            {
                var userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_TOC_PAGE_NUMBERS_USER_VERIFY, element);
                resList.Add(userVerify);

                // Searches this TOC element for Link-typed elements, so links are judged per TOC
                // and not across the whole document.
                var annotationsResults = ValidationUtilities.GetElementsOfType(element, ElementType.Link, true);

                if (annotationsResults.Any())
                {

                    // Cast throws if a returned element does not implement IAnnotation; only
                    // annotations whose subtype is exactly "Link" are kept.
                    var links = annotationsResults.Cast<IAnnotation>().Where(annot => annot.GetSubtype() == "Link").ToList();


                    if (links.Any())
                    {
                        // At most one links entry is added per TOC, however many links it holds;
                        // for example, a TOC with five links still gets a single entry.
                        var userVerifyLinks = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_TOC_LINKS_USER_VERIFY, element);
                        resList.Add(userVerifyLinks);
                    }

                }

            }

            ActionLogger.GetInstance.Log("Validation", nameof(HHSTOCFunctioning), "Validate", "Finish");
            return resValueToReturn;
        }

    }
}
