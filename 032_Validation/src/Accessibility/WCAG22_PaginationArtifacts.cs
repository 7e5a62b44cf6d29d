/*
 * Registers the page headers-and-footers artifact check under id ACCESS_305 for WCAG 2.2 on top of
 * the WCAG 2 validator, working from the pages that GetPages returns and using PDF/UA header and
 * footer texts in its profile.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_PaginationArtifacts : WCAG2PaginationArtifacts
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PaginationArtifacts", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                // Here getMethod is assigned before the id. The order of these assignments inside
                // the guard does not matter, because none of them reads another.
                getMethod = ValidationUtilities.GetPages;

                PassedMessage = Properties.Resources.PAGE_HEADERS_FOOTERS_PASSED;
                NotApplicableMessage = Properties.Resources.PAGE_HEADERS_FOOTERS_NOT_APPLICABLE;
                _id = "ACCESS_305";

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_3_2,
                    TestName = Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST,
                    Description = Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_PaginationArtifacts", "Initialize", "Finish");
            return true;
        }
    }
}
