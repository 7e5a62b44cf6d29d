/*
 * Sets up the PDF/UA 1 link-annotation parent check. A guarded Initialize fills in the id, the
 * GetLinkAnnotations getter, the messages, the allowed parents and a PDF_UA_1 profile only once.
 * It returns true on every call, including the later ones that do nothing.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUALinkAnnotationsStructural : LinkAnnotationsStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUALinkAnnotationsStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUALinkAnnotationsStructural", "Initialize", "Finish");
        return true;
      }
      // Setting the flag first lets repeated calls skip straight to the early return, so the
      // profile and index below are assigned once.
      Initialized = true;
      _id = "Struct_34";

      getMethod = ValidationUtilities.GetLinkAnnotations;

      PassedMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

      _allowedParents = allowedParents;


        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_18_5_LINKS,
          TestName = Resources.STRUCTURAL_LINK_ANNOTATIONS_TEST,
          Description = Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);
        // RBRPRTStructural stamps an index onto each matching result in Validate. This check
        // instead assigns MatterhornIndex once, on the validator itself, during setup.
        MatterhornIndex = "28-011";

      ActionLogger.GetInstance.Log("Validation", "PDFUALinkAnnotationsStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
