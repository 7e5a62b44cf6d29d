using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;
using Validation.Structural;

namespace Validation.Structural
{
  /// <summary>
  /// A validator for the ElementType.Document structural element.  This validator asserts that the Document element is at the root (no parents) of the tag tree
  /// </summary>
  internal class PDFUADocumentStructural : DocumentStructural
  {
      /// <summary>
      /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
      /// </summary>
      /// <returns></returns>
      public override bool Initialize()
      {
          ActionLogger.GetInstance.Log("Validation","PDFUADocumentStructural", "Initialize", "Begin");
          // This override does not call the base Initialize, so everything the base would set has
          // to be assigned here, or the validator runs with missing data.
          if (!Initialized)
          {
              // The inherited allowedParents field decides what counts as a valid parent. This
              // validator's summary says a Document passes only at the root.
              _allowedParents = allowedParents;
              Initialized = true;
              _id = "Struct_25";
              getMethod = ValidationUtilities.GetDocuments;
              PassedMessage = Resources.DOCUMENT_STRUCTURAL_PASSED;
              NotApplicableMessage = Resources.DOCUMENT_STRUCTURAL_NOT_APPLICABLE;
              StandardProfile profile = new StandardProfile()
              {
                  StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Resources.PDF_UA_1,
                  CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                  TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_DOCUMENT_TEST,
                  Description = Resources.STRUCTURAL_CHECKPOINT_DOCUMENT_DESC
              };
              // The profile is filed under PDF_UA_1 instead of STRUCTURAL, so results are reported
              // against the accessibility checkpoint rather than the structural one.
              _standardProfiles.Add(Standards.PDF_UA_1, profile);
          }
          ActionLogger.GetInstance.Log("Validation","PDFUADocumentStructural", "Initialize", "Finish");
          return true;
      }
  }
}
