/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_81, the messages, ValidationUtilities.GetRubies as the collector, the inherited
 * allowed child types and GenerateDetailedLog. It registers a StandardProfile under
 * Standards.WCAG2_1 and adds tag count restrictions for RT and RB.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if Ruby contains one RBs tag, and at most one RTs tag.
    /// </summary>
    internal class WCAG2RubyStructural : WCAGRubyStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2RubyStructural),
                nameof(Initialize),
                "Begin");

            // Because setup runs once, the profile and the two count restrictions are not appended
            // again on later calls.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_81";

                PassedMessage = Resources.RUBY_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetRubies;
                // Child types come from the inherited allowedChildren member; no parent rules are
                // set.
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;

                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                // The test name resource is a PDF/UA one even though the profile is filed under
                // WCAG2_1.
                prof.TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);

                // RT and RB get restrictions with the same arguments, 1 and 1, which is the same
                // form WarichuStructural uses for WT.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RT, 1, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RB, 1, 1));
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2RubyStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
