/*
 * Produces ACCESS_127 results for scanned signatures under the OBNERIA profile by flagging Figure
 * and Form elements for manual review. Initialize turns the CheckForScannedSignatures option on;
 * if a caller later turns it off, Validate reports not-applicable without searching the model.
 * With the option on, a model with no such elements passes, and each element found gets its own
 * user-verification entry.
 */
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

namespace Validation.Accessibility {
  /// <summary>
  /// Implementation of ACCESS_127: OBNERIA Scanned Signatures
  /// </summary>
  internal class OBNERIAScannedSignatures : AccessibilityValidatorImpl {

    /// <summary>
    /// These are the same element types the scanned-images check uses, so both checks flag the same
    /// figures and forms, each with its own message.
    /// </summary>
    private ElementType[] _supportedElements = { ElementType.Figure, ElementType.Form };

    /// <summary>
    /// Check for Scanned Images of Signatures
    /// normally this is effectively disabled by setting it to NA, but OBNERIA wants to check for this specifically.  Therefore the option is here.
    /// </summary>
    public bool CheckForScannedSignatures {
      get {
        // The value is stored in the property bag under CHECK_FOR_SCANNED_SIGNATURES. Initialize
        // writes true there, and this getter casts the stored value back to bool.
        return (bool)GetProperty("CHECK_FOR_SCANNED_SIGNATURES");
      }
      set {
        SetProperty("CHECK_FOR_SCANNED_SIGNATURES", value);
      }
    }


    /// <summary>
    /// Initializes the Scanned Signature validator
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        PassedMessage = Properties.Resources.OBNERIA_PASSED_SCANNED_SIGNATURES;
        NotApplicableMessage = Properties.Resources.OBNERIA_NOT_APPLICABLE_SCANNED_SIGNATURES;
        // The check is on by default. Setting the property to false afterwards makes Validate
        // return not-applicable.
        CheckForScannedSignatures = true;
        _id = "ACCESS_127";
        StandardProfile standardProfile = new StandardProfile{
            StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
            StandardName = Properties.Resources.OBNERIA,
            CheckpointName = Properties.Resources.OBNERIA_2_LAYOUT_FORMATTING,
            TestName = Properties.Resources.OBNERIA_2_4_SCANNED_SIGNATURES,
            Description = Properties.Resources.OBNERIA_2_4_SCANNED_SIGNATURES_DESC
        };
        _standardProfiles.Add(Standards.OBNERIA, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Initialize", "Finish");
      return true;
    }


    /// <summary>
    /// OBNERIA Scanned Signatures
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Validate", "Begin");
      // This default result is used only on the path that lists elements; every earlier branch
      // returns its own value.
      ValidationResult valResult = ValidationResult.USER_VERIFICATION;
      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }
      // The option is checked before the model is searched, so when it is off no element lookup
      // happens.
      if (!CheckForScannedSignatures) {
        ValidationResultObject naResultObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
        resList.Add(naResultObj);
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Validate", "Finish");
        return ValidationResult.NOT_APPLICABLE;
      }


      List<IModelElement> scannedImages = ValidationUtilities.GetAllElementsOfTypes(model, _supportedElements);
      // Unlike the scanned-images check, an empty element list counts as PASSED with PassedMessage
      // rather than as not-applicable.
      if (!scannedImages.Any()) {
        ValidationResultObject passedResObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
        resList.Add(passedResObj);
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Validate", "Finish");
        return ValidationResult.PASSED;
      }

      // Adds one user-verification entry per element. For example, two figures give two entries
      // and the result is USER_VERIFICATION.
      foreach (IModelElement scannedImage in scannedImages) {
        ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.OBNERIA_USER_VERIFY_SCANNED_SIGNATURES, scannedImage);
        resList.Add(resultObject);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAScannedSignatures", "Validate", "Finish");
      return valResult;
    }


  }
}
