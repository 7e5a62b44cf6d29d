/*
 * Configures the PDF/UA 1 form of the LBody parent check. The first Initialize call sets the id,
 * the GetListBodies getter, the pass and not-applicable messages, the allowed parents and one
 * PDF/UA 1 profile. Every later call only logs and returns true. Everything else is inherited from
 * LBodyStructural.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUALBodyStructural : LBodyStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUALBodyStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUALBodyStructural", "Initialize", "Finish");
        return true;
      }
      // The flag is set before any configuration, so a repeated call takes the early return above
      // and never adds the profile a second time.
      Initialized = true;
      _id = "Struct_32";

      getMethod = ValidationUtilities.GetListBodies;

      PassedMessage = Resources.LBODY_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;

      _allowedParents = allowedParents;

      var profile = new StandardProfile();
      profile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
      profile.StandardName = Resources.PDF_UA_1;
      profile.CheckpointName = Resources.PDF_UA_7_6_LISTS;
      profile.TestName = Resources.PDF_UA_7_6_LIST_STRUCTURE_LBODY;
      profile.Description = Resources.PDF_UA_7_6_LIST_STRUCTURE_LBODY_DESC;
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUALBodyStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
