/*
 * Checks document-level metadata for PDF/UA: the XMP stream and its PDF/UA identifier, the title
 * and its Dublin Core copy, and the viewer preference that displays the document title. The
 * model-level Validate reads the metadata object once, runs each check in turn and adds one entry
 * per finding to resList. The protected Validate performs the identifier check only when XMP text
 * exists. Once a check sets FAILED, later steps never lower it, and a present title turns an
 * otherwise passing run into USER_VERIFICATION.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility {
  internal class MetadataAccessibility : AccessibilityValidatorImpl,
    IAccessibilityValidator {
    #region Constructor

    public MetadataAccessibility() {
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "MetadataAccessibility", "Begin");
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "MetadataAccessibility", "Finish");
    }

    public override bool Initialize() {
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_6";
        // The model-level Validate reads the document metadata directly, so no element list is
        // needed.
        getMethod = null;
        PassedMessage = Properties.Resources.METADATA_PASSED;
        NotApplicableMessage = "";

        var checkProfile = new StandardProfile
        {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.PDF_UA_1,
          CheckpointName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING,
          TestName = Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE,
          Description = Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE_DESC
        };
        _standardProfiles.Add(Standards.PDF_UA_1, checkProfile);
      }
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Initialize", "Finish");
      return true;
    }

    #endregion

    /// <summary>
    /// Casts the element to IMetaData with as, so it relies on receiving the metadata object from
    /// the model-level Validate. A missing PDF/UA identifier fails with its own code and a
    /// FixObjectId for the missing identifier.
    /// </summary>
    protected virtual ValidationResult Validate(string xmp, IModelElement metaData, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Begin");
      var mData = metaData as IMetaData;
      if (!mData.IsPdfUACompliant()) {
        var resEntry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_PDFUA_IDENTIFIER, metaData, "06-002");
        resEntry.FixObjectId = FixObjectIds.MISSING_PDFUA_ID;
        resList.Add(resEntry);
        ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Finish");
        return ValidationResult.FAILED;
      }
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Finish");
      return ValidationResult.PASSED;
    }

    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Begin");
      var result = ValidationResult.PASSED;
      if (!Enabled) {
        ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }
      var meta = model.GetDoc().GetMetadata();
      var xmp = meta.GetXMP();
      // The identifier check needs XMP text, so a null or empty XMP fails directly and the
      // identifier is not checked.
      if (string.IsNullOrEmpty(xmp)) {
        var failEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_METADATA_XMP), meta, "06-001");
        resList.Add(failEntry);
        result = ValidationResult.FAILED;
      }
      else {
        result = Validate(xmp, meta, ref resList);
      }
      // The title check runs whatever the XMP outcome was, so one run can report several failures.
      var title = meta.GetTitle();
      if (string.IsNullOrEmpty(title)) {
        var failEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_METADATA_TITLE), meta, "06-003");
        failEntry.FixObjectId = FixObjectIds.DOCUMENT_TITLE_MISSING;
        resList.Add(failEntry);
        result = ValidationResult.FAILED;
      }
      else {
        // A present title still needs a person to confirm it, so this lowers only a non-FAILED
        // result to USER_VERIFICATION. For example, valid XMP and the title "Report" give
        // USER_VERIFICATION unless a later check fails.
        var userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Properties.Resources.USER_VERIFY_METADATA_TITLE, title), meta, "06-004");
        resList.Add(userVerify);
        if (result != ValidationResult.FAILED) {
          result = ValidationResult.USER_VERIFICATION;
        }
      }
      // The Dublin Core failure is reported only when a title exists, so a missing title yields
      // one title failure rather than two, and the existing title is carried in AdditionalInfo.
      if (!meta.HasDCTitle() && !string.IsNullOrEmpty(title)) {
        var failEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_METADATA_DC_TITLE), meta, "06-003");
        failEntry.FixObjectId = FixObjectIds.DOCUMENT_TITLE_MISSING;
        failEntry.AdditionalInfo = title;
        resList.Add(failEntry);
        result = ValidationResult.FAILED;
      }
      // A missing DisplayDocTitle and a DisplayDocTitle set to false are separate failures with
      // different codes but the same FixObjectId.
      if (!meta.HasDisplayDocTitle()) {
        var failEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_METADATA_VIEWERPREFERENCES_NO_DISP_DOC_TITLE), meta, "07-001");
        failEntry.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
        resList.Add(failEntry);
        result = ValidationResult.FAILED;
      }
      else {
        if (!meta.IsDisplayDocTitle()) {
          var failEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_METADATA_VIEWERPREFERENCES), meta, "07-002");
          failEntry.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
          resList.Add(failEntry);
          result = ValidationResult.FAILED;
        }
      }
      ActionLogger.GetInstance.Log("Validation", "MetadataAccessibility", "Validate", "Finish");
      return result;
    }
  }
}
