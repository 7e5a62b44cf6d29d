using System.Windows;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
  /// <summary>
  /// A validator for the ElementType.Form structural element.  This validator asserts that a Widget element has a Form element as its parent.
  /// </summary>
  internal class PDFUAFormAnnotationsStructural : FormAnnotationsStructural
  {
      /// <summary>
      /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
      /// </summary>
      /// <returns></returns>
      public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation","PDFUAFormAnnotationsStructural", "Initialize", "Begin");
      // The base Initialize is replaced, not called, so the guard is repeated here to keep the
      // PDF_UA_1 profile from being added twice.
      if (!Initialized)
      {
        Initialized = true;
        _id = "Struct_26";
        getMethod = ValidationUtilities.GetFormWidgets;
        PassedMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
        NotApplicableMessage = Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
        // The inherited allowedParents list applies unchanged. Only the id, the profile and the
        // index differ from the base validator.
        _allowedParents = allowedParents;
        var profile = new StandardProfile()
        {
          StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Resources.PDF_UA_1,
          CheckpointName = Resources.PDF_UA_7_18_1_ANNOTATIONS,
          TestName = Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST,
          Description = Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, profile);
        // The index is set once on the validator, unlike the list validators, which stamp it onto
        // each result entry after every run.
        MatterhornIndex = "28-010";
      }
      ActionLogger.GetInstance.Log("Validation","PDFUAFormAnnotationsStructural", "Initialize", "Finish");
      return true;
    }
  }
}
