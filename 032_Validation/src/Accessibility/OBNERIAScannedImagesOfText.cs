/*
 * Lists every Figure and Form element in the model as a user-verification entry for ACCESS_114
 * under the OBNERIA profile, or records not-applicable when the model has none. The base class
 * Initialize sets the id, the message and the profile once. Validate then reads the shared
 * _supportedElements array, which is also the array GetElementSpecificName returns. The Section D
 * subclass keeps the same Validate and element list but replaces Initialize, so it carries id
 * ACCESS_199 and only the OBNERIA_2018 profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

using Validation.Structural;

namespace Validation.Accessibility {

  /// <summary>
  /// Implementation of ACCESS_114: OBNERIA Scanned Images Of Text      
  /// </summary>
  internal class OBNERIAScannedImagesOfText : StructuralValidatorImpl, IAccessibilityValidator {

    /// <summary>
    /// This field is protected so the Section D subclass checks the same two element types.
    /// GetElementSpecificName returns this same array instance.
    /// </summary>
    protected ElementType[] _supportedElements = { ElementType.Figure, ElementType.Form };


    /// <summary>
    /// Constructor
    /// </summary>
    public OBNERIAScannedImagesOfText() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "OBNERIAScannedImagesOfText", "Begin");
      Initialized = false;
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "OBNERIAScannedImagesOfText", "Finish");
      return;
    }


    /// <summary>
    /// Initializes the Scanned Images of text validator
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Initialize", "Begin");
      // The guard keeps a second call from adding the OBNERIA key to the profile map again.
      if (!Initialized) {
        Initialized = true;
        NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_SCANNED_IMAGES;
        _id = "ACCESS_114";

        StandardProfile standardProfile = new StandardProfile {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.OBNERIA,
          CheckpointName = Properties.Resources.OBNERIA_2_LAYOUT_FORMATTING,
          TestName = Properties.Resources.OBNERIA_2_1_SCANNED_IMAGES,
          Description = Properties.Resources.OBNERIA_2_1_SCANNED_IMAGES_DESC
        };

        _standardProfiles.Add(Standards.OBNERIA, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// Reports the check as an accessibility check, even though the class derives from
    /// StructuralValidatorImpl.
    /// </summary>
    public override ValidatorType Type {
      get {
        return ValidatorType.ACCESSIBILITY;
      }
    }

    public ElementType[] GetElementSpecificName() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "GetElementSpecificName", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    /// <summary>
    /// OBNERIA Scanned Images of Text
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Validate", "Begin");
      // A disabled check returns SKIPPED and adds no entry to resList.
      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }

      List<IModelElement> scannedImages = ValidationUtilities.GetAllElementsOfTypes(model, _supportedElements);
      // When there are no Figure or Form elements, the result is a single not-applicable entry, so
      // a model without images never reaches user verification.
      if (!scannedImages.Any()) {
        resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Validate", "Finish");
        return ValidationResult.NOT_APPLICABLE;
      }

      // Adds one entry per element, and each entry carries the element itself. For example, three
      // figures and one form give four entries. The overall result is USER_VERIFICATION whatever
      // the count.
      foreach (IModelElement scannedImage in scannedImages) {
        ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.USER_VERIFY_SCANNED_IMAGES, scannedImage);
        resList.Add(resultObject);
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfText", "Validate", "Finish");
      return ValidationResult.USER_VERIFICATION;
    }
  }

  /// <summary>
  /// Implementation of ACCESS_199: OBNERIA Section D Scanned Images Of Text      
  /// </summary>
  internal class OBNERIAScannedImagesOfTextSection_D : OBNERIAScannedImagesOfText {

    /// <summary>
    /// Replaces the base initialization entirely: this Section D check registers only the OBNERIA_2018
    /// profile under its own id, while Validate is inherited unchanged.
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfTextSection_D", "Initialize", "Begin");

      // The base Initialize is not called, so an instance of this subclass never holds the
      // ACCESS_114 id or the OBNERIA profile. NotApplicableMessage is set again here because
      // nothing else in this override would supply it.
      if (!Initialized) {
        Initialized = true;
        NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_SCANNED_IMAGES;
        _id = "ACCESS_199";
        StandardProfile standardProfile = new StandardProfile {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.OBNERIA_2018,
          CheckpointName = Properties.Resources.OBNERIA_SECTION_D,
          TestName = Properties.Resources.OBNERIA_CHECKPOINT_D_5,
          Description = Properties.Resources.OBNERIA_CHECKPOINT_D_5_DESC
        };
        _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedImagesOfTextSection_D", "Initialize", "Finish");
      return true;
    }
  }
}
