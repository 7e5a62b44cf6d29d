/*
 * Sets up the inherited page header and footer artifact check for WCAG 2.1. On the first
 * Initialize it takes its elements from the page list, sets the pass and not-applicable messages
 * and the check id, and registers a WCAG 2.1 profile. The profile pairs the WCAG 2.3.2 checkpoint
 * resource with the PDF/UA header and footer test name and description resources.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Implements the page headers and footers check into WCAG2.1 logic
    /// </summary>
    class WCAG2PaginationArtifacts : WCAGPaginationArtifacts
    {
        /// <summary>
        /// Implements the functionality to be applied upon Validation.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PaginationArtifacts), nameof(Initialize), "Begin");

            // Repeat calls skip this block, so the profile under Standards.WCAG2_1 is added only
            // once for each instance.
            if (!Initialized)
            {
                Initialized = true;
                //Cast the list.
                getMethod = ValidationUtilities.GetPages;

                PassedMessage = Resources.PAGE_HEADERS_FOOTERS_PASSED;
                NotApplicableMessage = Resources.PAGE_HEADERS_FOOTERS_NOT_APPLICABLE;

                _id = "ACCESS_243";

                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_3_2,
                    TestName = Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST,
                    Description = Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC
                }; //Set default values
                _standardProfiles.Add(Standards.WCAG2_1, p);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2PaginationArtifacts), nameof(Initialize), "Finish");

            return true;
        }
    }
}
