/*
 * Configures the PDF/UA 1 semantic tag-nesting check over the tags returned by GetTags. Setup runs
 * once. It assigns no allowed-parent or allowed-children arrays, and everything beyond setup is
 * inherited from TagNestingSemanticAppropriateness. The id uses an ACCESS prefix instead of the
 * Struct prefix the structural checks use.
 */
using System;
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUATagNestingSemanticAppropriateness : TagNestingSemanticAppropriateness, IAccessibilityValidator, IValidator
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATagNestingSemanticAppropriateness", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATagNestingSemanticAppropriateness", "Initialize", "Finish");
        return true;
      }
      // The flag is set before configuration, so repeated calls skip the setup below and the
      // profile is added only once.
      Initialized = true;

      getMethod = ValidationUtilities.GetTags;

      PassedMessage = Resources.SEMANTIC_TAGS_PASSED;
      NotApplicableMessage = Resources.ALT_NO_CONTENT_STRUCTURAL_NOT_APPLICABLE;

      _id = "ACCESS_141";

      // The profile is filed under the 7.2 text checkpoint rather than 7.1 correct tagging.
      StandardProfile profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_2_TEXT,
        TestName = Resources.PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_TAGS,
        Description = Resources.PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATagNestingSemanticAppropriateness", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// Reports SHARED even though the class also implements IAccessibilityValidator. The PDF/UA TOC
    /// and TOCI checks report ACCESSIBILITY.
    /// </summary>
    public override ValidatorType Type
    {
      get { return ValidatorType.SHARED; }
    }
    #endregion
  }
}
