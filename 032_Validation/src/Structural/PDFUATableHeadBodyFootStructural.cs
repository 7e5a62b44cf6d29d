/*
 * Configures the PDF/UA 1 check for table head, body and foot sections. It restricts both their
 * parents and their children. The first Initialize sets the id, messages, the GetTableHeadFootBody
 * getter, both allowed arrays, detailed logging and one profile. Later calls return true
 * untouched.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUATableHeadBodyFootStructural : TableHeadBodyFootStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATableHeadBodyFootStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATableHeadBodyFootStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_53";

      NotApplicableMessage = Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
      PassedMessage = Resources.THEAD_FOOT_BODY_PASSED;

      getMethod = ValidationUtilities.GetTableHeadFootBody;

      // Both sides are restricted here, as in the table-row and TOCI checks. Detailed logging is
      // enabled, as it is for every check in this folder that assigns allowed children.
      _allowedChildren = allowedChildren;
      _allowedParents = allowedParents;
      GenerateDetailedLog = true;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY,
          Description = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATableHeadBodyFootStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
