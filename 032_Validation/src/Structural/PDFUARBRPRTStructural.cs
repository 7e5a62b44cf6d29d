/*
 * Re-targets the RB/RP/RT parent check at PDF/UA 1. This Initialize replaces the one in
 * RBRPRTStructural without calling it. As a result the id becomes Struct_46 instead of Struct_22,
 * and the only profile is keyed by PDF_UA_1 rather than STRUCTURAL.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUARBRPRTStructural : RBRPRTStructural
  {
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUARBRPRTStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUARBRPRTStructural", "Initialize", "Finish");
        return true;
      }
      // Validate and Type are inherited unchanged. The results of this check therefore still have
      // their MatterhornIndex set to 09-007 by the base Validate, and Type still reports SHARED.
      Initialized = true;
      _id = "Struct_46";

      getMethod = ValidationUtilities.GetRPsRTsRBs;

      NotApplicableMessage = Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
      PassedMessage = Resources.RP_RB_RT_STRUCTURAL_PASSED;

      _allowedParents = allowedParents;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST,
          Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUARBRPRTStructural", "Initialize", "Finish");
      return true;
    }
  }
}
