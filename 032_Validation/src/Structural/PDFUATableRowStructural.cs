using Validation.Utilities;
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;

namespace Validation.Structural
{
  internal class PDFUATableRowStructural : TableRowStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATableRowStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATableRowStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_56";
      PassedMessage = Resources.TABLE_ROW_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;

      getMethod = ValidationUtilities.GetTableRows;

      // Both arrays are assigned because a row is checked against the section or table above it
      // and the cells below it. The table-cell check covers only the parent side.
      _allowedChildren = allowedChildren;
      _allowedParents = allowedParents;

      GenerateDetailedLog = true;

      var profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
        TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
        Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATableRowStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
