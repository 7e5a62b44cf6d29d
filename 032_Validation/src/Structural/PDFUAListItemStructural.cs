/*
 * Configures the PDF/UA 1 list-item parent check. A guarded Initialize sets the id, the
 * GetListItems getter, both messages, the allowed parents and the list-structure profile, all
 * once. Repeated calls log Begin and Finish and return true with no further changes.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUAListItemStructural : ListItemStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUAListItemStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUAListItemStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_39";

      getMethod = ValidationUtilities.GetListItems;

      NotApplicableMessage = Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
      PassedMessage = Resources.LIST_ITEM_STRUCTURAL_PASSED;

      // Only parents are restricted here, and GenerateDetailedLog is left unset. That matches the
      // other parent-only checks. The list check, which restricts children, turns detailed logging
      // on.
      _allowedParents = allowedParents;

      var profile = new StandardProfile();
      profile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
      profile.StandardName = Resources.PDF_UA_1;
      profile.CheckpointName = Resources.PDF_UA_7_6_LISTS;
      profile.TestName = Resources.PDF_UA_7_6_LIST_STRUCTURE_LI;
      profile.Description = Resources.PDF_UA_7_6_LIST_STRUCTURE_LI_DESC;
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUAListItemStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
