/*
 * Configures the PDF/UA 1 list check, which restricts the children of list tags. The first
 * Initialize sets the id, messages, the GetLists getter, the allowed children, detailed logging
 * and the 7.6 lists profile. Any later call returns true without changing anything.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUAListStructural : ListStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUAListStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUAListStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_41";

      PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

      getMethod = ValidationUtilities.GetLists;

      _allowedChildren = allowedChildren;
      // Every check in this folder that assigns _allowedChildren also sets GenerateDetailedLog to
      // true. The parent-only checks, such as the list-item one, leave it unset.
      GenerateDetailedLog = true;

      var profile = new StandardProfile();
      profile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
      profile.StandardName = Resources.PDF_UA_1;
      profile.CheckpointName = Resources.PDF_UA_7_6_LISTS;
      profile.TestName = Resources.PDF_UA_7_6_LIST_STRUCTURE_LIST;
      profile.Description = Resources.PDF_UA_7_6_LIST_STRUCTURE_LIST_DESC;
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUAListStructural", "Initialize", "Finish");
      return true;
    }
    #endregion
  }
}
