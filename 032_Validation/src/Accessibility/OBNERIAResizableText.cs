using System.Collections.Generic;

using CyviDor.Model;

namespace Validation.Accessibility {
  /// <summary>
  /// Implementation of ACCESS_178: OBNERIA Resizable Text
  /// </summary>
  internal class OBNERIAResizableText : AccessibilityValidatorImpl, IAccessibilityValidator {

    /// <summary>
    /// Guarded by Initialized so a second call does not add the OBNERIA_2018 profile again; the profile
    /// map would otherwise receive a duplicate key.
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAResizableText", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_178";
        StandardProfile standardProfile = new StandardProfile {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.OBNERIA_2018,
          CheckpointName = Properties.Resources.OBNERIA_SECTION_A,
          TestName = Properties.Resources.OBNERIA_CHECKPOINT_A13,
          Description = Properties.Resources.OBNERIA_CHECKPOINT_A13_DESC
        };
        _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAResizableText", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// When resizing the view of a document, works shall reseize without assistive technology
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAResizableText", "Validate", "Begin");
      ValidationResult valResult = ValidationResult.PASSED;

      // A disabled check returns SKIPPED and adds nothing to resList.
      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAResizableText", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }

      // No element of the model is inspected: an enabled check always adds one passed entry and
      // returns PASSED.
      ValidationResultObject passedResObj = ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.OBNERIA_TEXT_RESIZABLE_PASSED);
      resList.Add(passedResObj);
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAResizableText", "Validate", "Finish");
      return valResult;
    }
  }
}
