/*
 * Configures the PDF/UA 1 parent check for annotations other than links. It uses a guarded
 * Initialize that assigns the id, the GetOtherAnnotations getter, the messages, the allowed
 * parents and a single profile. After the first call, Initialize only logs and returns true.
 */
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class PDFUAOtherAnnotationsStructural : OtherAnnotationsStructural
  {
    #region Overrides

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "PDFUAOtherAnnotationsStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "PDFUAOtherAnnotationsStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      _id = "Struct_43";

      getMethod = ValidationUtilities.GetOtherAnnotations;

      PassedMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

      // Only parents are restricted, and detailed logging stays off, as in the link-annotation
      // check.
      _allowedParents = allowedParents;

      // The profile is filed under PDF_UA_7_18_1_ANNOTATIONS. The link-annotation check uses
      // PDF_UA_7_18_5_LINKS for its checkpoint.
      StandardProfile profile = new StandardProfile
      {
        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Resources.PDF_UA_1,
        CheckpointName = Resources.PDF_UA_7_18_1_ANNOTATIONS,
        TestName = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST,
        Description = Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC
      };
      _standardProfiles.Add(Standards.PDF_UA_1, profile);

      ActionLogger.GetInstance.Log("Validation", "PDFUAOtherAnnotationsStructural", "Initialize", "Finish");
      return true;
    }

    #endregion
  }
}
