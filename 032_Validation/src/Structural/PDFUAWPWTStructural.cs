/*
 * Configures the PDF/UA 1 WP/WT parent check. On the first Initialize it sets the id, the
 * GetWTsWPs getter, the messages, the allowed parents and one PDF_UA_1 profile. It leaves detailed
 * logging unset. Every later call just logs and returns true.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUAWPWTStructural : WPWTStructural
  {
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUAWPWTStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUAWPWTStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_66";

      getMethod = ValidationUtilities.GetWTsWPs;

      NotApplicableMessage = Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
      PassedMessage = Resources.WP_WT_STRUCTURAL_PASSED;

      // Only parents are restricted. The Warichu check covers the other direction by limiting the
      // WT children of a Warichu.
      _allowedParents = allowedParents;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST,
          Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUAWPWTStructural", "Initialize", "Finish");
      return true;
    }
  }
}
