/*
 * Configures a structural check with id Struct_103 on the first Initialize call. It sets the
 * messages, the getter GetWarichus, the allowed children and detailed logging. It also registers
 * an OBNERIA 2021 accessibility profile and a tag-count restriction on WT. Repeat calls only log
 * and return true.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    internal class OBNERIA21_WarichuStructural : WCAG2WarichuStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WarichuStructural", "Initialize", "Begin");
            // This guard keeps the profile and the restriction from being added a second time on
            // later calls.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_103";
                PassedMessage = Properties.Resources.WARICHU_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetWarichus;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;

                StandardProfile pdfUa2Profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST,
                    Description = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, pdfUa2Profile);
                // The restriction on WT is built with the values 1 and 1, and it is the only entry
                // this class adds to _tagRestrictions.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WarichuStructural", "Initialize", "Finish");
            return true;
        }
    }
}
