/*
 * Configures the PDF/UA 1 Warichu child check. A guarded Initialize sets the id, messages, the
 * GetWarichus getter, the allowed children, detailed logging, one profile and a single tag-count
 * restriction. Later calls return true without changing state.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  /// <summary>
  /// PDF/UA variant of the Warichu child check, requiring exactly one WT child.
  /// </summary>
  internal class PDFUAWarichuStructural : WarichuStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUAWarichuStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUAWarichuStructural", "Initialize", "Finish");
        return true;
      }
      // Setting the flag first keeps a repeated call from appending a second WT restriction or a
      // duplicate profile.
      Initialized = true;
      _id = "Struct_64";

      PassedMessage = Resources.WARICHU_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;

      getMethod = ValidationUtilities.GetWarichus;

      _allowedChildren = allowedChildren;
      GenerateDetailedLog = true;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST,
          Description = Resources.STRUCTURAL_CHECKPOINT_WARICHU_TEST_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

        // This uses the same two-count constructor form as the Ruby check, but with one
        // restriction instead of Ruby's two.
        _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));

      ActionLogger.GetInstance.Log("Validation", "PDFUAWarichuStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
