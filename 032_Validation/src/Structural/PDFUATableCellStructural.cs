/*
 * Configures the PDF/UA 1 table-cell check, which restricts the parents of tags returned by
 * GetTableCells. The first Initialize sets the id, messages, the getter, the allowed parents and
 * one profile. Repeated calls only log and return true.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUATableCellStructural : TableCellStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUATableCellStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUATableCellStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_50";


      NotApplicableMessage = Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
      PassedMessage = Resources.TABLE_CELL_STRUCTURAL_PASSED;

      getMethod = ValidationUtilities.GetTableCells;

      // Table cells restrict only their parent and leave detailed logging off. The table-row check
      // restricts both its parents and its children and turns detailed logging on.
      _allowedParents = allowedParents;

        // The profile description is the one for a cell's parent. That matches this check setting
        // only _allowedParents.
        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL,
          Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUATableCellStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
