/*
 * Configures the PDF/UA 1 Ruby child check. The first Initialize sets the id, messages, the
 * GetRubies getter, the allowed children, detailed logging, the profile and two tag-count
 * restrictions. Later calls return true at once.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUARubyStructural : RubyStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUARubyStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUARubyStructural", "Initialize", "Finish");
        return true;
      }
      // The guard matters more here than in parent-only checks: without it, each extra call would
      // append two more tag restrictions to the list.
      Initialized = true;
      _id = "Struct_48";

      PassedMessage = Resources.RUBY_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;

      getMethod = ValidationUtilities.GetRubies;

      _allowedChildren = allowedChildren;
      GenerateDetailedLog = true;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST,
          Description = Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

        // Both restrictions use the constructor that takes an element type and two counts, with 1
        // and 1 for Ruby and for RT. Warichu uses the same form for a single WT restriction.
        _tagRestrictions.Add(new TagCountRestriction(ElementType.Ruby, 1, 1));
        _tagRestrictions.Add(new TagCountRestriction(ElementType.RT, 1, 1));

      ActionLogger.GetInstance.Log("Validation", "PDFUARubyStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
