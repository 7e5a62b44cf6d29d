/*
 * Configures the PDF/UA 1 link check on the first Initialize: the id, the GetLinks getter, the
 * messages and one PDF_UA_1 profile. Later calls just log and return true.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUALinkStructural : LinkStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUALinkStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUALinkStructural", "Initialize", "Finish");
        return true;
      }
      // Because the flag is checked and set first, the profile below is added only on the first
      // call.
      Initialized = true;
      _id = "Struct_37";

      // Neither _allowedParents nor _allowedChildren is assigned here, unlike most checks in this
      // folder. Both keep whatever values they held before this call.
      getMethod = ValidationUtilities.GetLinks;

      PassedMessage = Resources.LINK_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LINK_STRUCTURAL_NOT_APPLICABLE;

      var profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_18_5_LINKS,
        TestName = Resources.STRUCTURAL_LINK_TEST,
        Description = Resources.STRUCTURAL_LINK_TEST_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUALinkStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
