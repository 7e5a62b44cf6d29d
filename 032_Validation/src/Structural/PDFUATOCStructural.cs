/*
 * Configures the PDF/UA 1 TOC check, which restricts only the children of tags returned by
 * GetTOCs. Setup runs once behind the Initialized flag. It turns on detailed logging and adds one
 * PDF_UA_1 profile. Type reports ACCESSIBILITY.
 */
using System;
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUATOCStructural : TOCStructural
  {
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATOCStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATOCStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_63";
      PassedMessage = Resources.TOC_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.TOC_STRUCTURAL_NOT_APPLICABLE;

      getMethod = ValidationUtilities.GetTOCs;

      // Unlike the TOCI check, no allowed parents are assigned, so a TOC is judged by its children
      // alone.
      _allowedChildren = allowedChildren;
      GenerateDetailedLog = true;

      var profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
        TestName = Resources.PDF_UA_7_1_TOC_CORRECT_TAGGING,
        Description = Resources.STRUCTURAL_CHECKPOINT_TOC_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATOCStructural", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// Matches the TOCI check, which also reports ACCESSIBILITY.
    /// </summary>
    public override ValidatorType Type
    {
      get { return ValidatorType.ACCESSIBILITY; }
    }
  }
}
