/*
 * Warns about each page that has content but lacks header or footer pagination artifacts. Validate
 * walks every page from getMethod. A page with no artifacts at all is warned only if
 * ValidationUtilities finds elements on it. A page that has artifacts is checked for Pagination
 * artifacts with the Header and Footer subtypes. Each page gives at most one warning: "18-001"
 * when no header or footer pagination artifact exists, and "18-002" when only one of the two is
 * missing. The status becomes WARNING if any page warned. Otherwise one passed entry is added,
 * which also happens when there are no pages.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Validation.Accessibility
{
    /// <summary>
    /// This is an implementation of the "Tagged PDF - Pagination Artifacts" requirement.
    /// </summary>
    internal class PaginationArtifactsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// The artifact type and subtypes are matched against these strings by exact,
        /// case-sensitive equality.
        /// </summary>
        private const string Pagination = "Pagination";
        private const string Header = "Header";
        private const string Footer = "Footer";

        /// <summary>
        /// These are the element types reported by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Page };

        public PaginationArtifactsAccessibility()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "PaginationArtifactsAccessibility", "Begin");
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "PaginationArtifactsAccessibility", "Finish");
        }

        #region IValidator Interface
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                // Validate loops over the pages that this getter returns.
                getMethod = ValidationUtilities.GetPages;
                PassedMessage = Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_PASSED;

                NotApplicableMessage = Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NOT_APPLICABLE;
                _id = "ACCESS_59";

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS,
                    TestName = Validation.Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC,
                };

                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        public override ValidationResult Validate(
            IModel model,
            ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "Validate", "Begin");
            // The status starts at PASSED. Any page warning moves it to WARNING, and nothing later
            // moves it back.
            var status = ValidationResult.PASSED;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> pages = getMethod(model);
            // Each element from the getter is treated as an IPage.
            foreach (IPage page in pages)
            {
                IArtifacts artifacts = page.GetArtifacts();
                // A page with no artifacts passes silently if it is blank. If it holds elements,
                // it is warned with "18-001".
                if (artifacts.GetChildrenCount() == 0)
                {
                    bool hasElements = ValidationUtilities.GetElementsOnPage(model, page.GetNumber()).Any();
                    if (hasElements)
                    {
                        ValidationResultObject entry = ValidationUtilities.CreateWarningEntry(
                            sID, 
                            String.Format(Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NO_ARTIFACTS, page.GetNumber() + 1), 
                            page, "18-001");
                        resList.Add(entry);
                        status = ValidationResult.WARNING;
                    }
                }
                else
                {
                    // ToList evaluates the filter once, so the two Any calls below reuse the same
                    // list instead of filtering again.
                    IEnumerable<IArtifact> paginationTypeArtifacts =
                        artifacts.Cast<IArtifact>().Where((artifact) => artifact.GetArtifactType() == Pagination).ToList();
                    // Artifacts that exist but include none of type Pagination are treated like
                    // having no artifacts: same message, same "18-001" index.
                    if (!paginationTypeArtifacts.Any())
                    {
                        ValidationResultObject entry = ValidationUtilities.CreateWarningEntry(
                            sID, 
                            String.Format(Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NO_ARTIFACTS, page.GetNumber() + 1), 
                            page, "18-001");
                        resList.Add(entry);
                        status = ValidationResult.WARNING;
                    }
                    else
                    {
                        bool headerFound = paginationTypeArtifacts.Any((artifact) => artifact.GetSubtype() == Header);
                        bool footerFound = paginationTypeArtifacts.Any((artifact) => artifact.GetSubtype() == Footer);
                        // When neither subtype is present, the page gets the general "no
                        // artifacts" message with "18-001" rather than "18-002".
                        if (!headerFound && !footerFound)
                        {
                            ValidationResultObject entry = ValidationUtilities.CreateWarningEntry(
                                sID, 
                                String.Format(Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NO_ARTIFACTS, page.GetNumber() + 1), 
                                page, "18-001");
                            resList.Add(entry);
                            status = ValidationResult.WARNING;
                        }
                        else if (!headerFound)
                        {
                            // For example, pagination artifacts with only a Footer subtype leave
                            // headerFound false, so the page gets the missing-header message with
                            // "18-002".
                            ValidationResultObject entry = ValidationUtilities.CreateWarningEntry(
                                sID, 
                                String.Format(Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NO_HEADER_ARTIFACTS, page.GetNumber() + 1), 
                                page, "18-002");
                            resList.Add(entry);
                            status = ValidationResult.WARNING;
                        }
                        else if (!footerFound)
                        {
                            ValidationResultObject entry = ValidationUtilities.CreateWarningEntry(
                                sID, 
                                String.Format(Validation.Properties.Resources.PAGE_HEADERS_FOOTERS_NO_FOOTER_ARTIFACTS, page.GetNumber() + 1), 
                                page, "18-002");
                            resList.Add(entry);
                            status = ValidationResult.WARNING;
                        }
                    }
                }
            }
            // A passed entry is added only when no page produced a warning, and then the status is
            // still PASSED.
            if (status == ValidationResult.PASSED)
            {
                var notApplicable = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(notApplicable);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PaginationArtifactsAccessibility", "Validate", "Finish");
            return status;
        }
        #endregion
    }
}
