/*
 * Initialize sets up the inherited ruby check once. It uses id Struct_98 and the ruby messages,
 * takes GetRubies as the element source, and takes the inherited allowedChildren list. It turns on
 * detailed logging and adds an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. It
 * also adds two tag count restrictions. Repeat calls skip all of this and return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Ruby check inherited from the WCAG 2 version and registered under OBNERIA 2021 with its own id.
    /// </summary>
    class OBNERIA21_RubyStructural : WCAG2RubyStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RubyStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_98";

                PassedMessage = Properties.Resources.RUBY_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;

                getMethod = ValidationUtilities.GetRubies;

                _allowedChildren = allowedChildren;

                GenerateDetailedLog = true;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
                // Two count restrictions are added, for Ruby and for RB, each built with the
                // values 1 and 1. Because they sit inside the guard, a repeat Initialize does not
                // add them again.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.Ruby, 1, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RB, 1, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RubyStructural", "Initialize", "Finish");
            return true;
        }
    }
}
