/*
 * Configures the PDF/UA 1 TOCI check. It restricts both the parents and the children of the tags
 * returned by GetTOCIs. Setup runs once behind the Initialized flag and turns on detailed logging.
 * Type is overridden to report ACCESSIBILITY.
 */
using System;
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUATOCIStructural : TOCIStructural
  {
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATOCIStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATOCIStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_62";

      getMethod = ValidationUtilities.GetTOCIs;
      PassedMessage = Resources.TOCI_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.TOCI_STRUCTURAL_NOT_APPLICABLE;

      // Along with the table-row and table head/body/foot checks, this is one of the few checks
      // that restricts both parents and children.
      _allowedParents = allowedParents;

      _allowedChildren = allowedChildren;
      GenerateDetailedLog = true;

      var profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
        TestName = Resources.PDF_UA_7_1_TOCI_CORRECT_TAGGING,
        Description = Resources.STRUCTURAL_CHECKPOINT_TOCI_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATOCIStructural", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// Reports ACCESSIBILITY. RBRPRTStructural and the tag-nesting check report SHARED instead.
    /// </summary>
    public override ValidatorType Type
    {
      get { return ValidatorType.ACCESSIBILITY; }
    }
  }
}
