/*
 * Checks heading structure for ACCESS_35 under OBNERIA: the model must have headings, and exactly
 * one of them must be at level 1. Headings come from ValidationUtilities.GetHeadings through
 * getMethod, which Initialize sets once. Each failure reason produces its own failed entry, and
 * only a model with exactly one top-level heading gets a passed entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

namespace Validation.Accessibility {

  /// <summary>
  /// Implementation of ACCESS_35: OBNERIA STyles Used
  /// </summary>
  internal class OBNERIAStylesUsed : AccessibilityValidatorImpl, IAccessibilityValidator {

    public OBNERIAStylesUsed() {
      Initialized = false;
    }

    /// <summary>
    /// Initializes the Styles Used validator
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_35";
        getMethod = ValidationUtilities.GetHeadings;
        PassedMessage = Properties.Resources.PASSED_STYLES_USED;
        // NotApplicableMessage is left empty here; Validate has no not-applicable path.
        NotApplicableMessage = "";

        StandardProfile standardProfile = new StandardProfile {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.OBNERIA,
          CheckpointName = Properties.Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
          TestName = Properties.Resources.OBNERIA_3_3_STYLES_USED,
          Description = Properties.Resources.OBNERIA_3_3_STYLES_USED_DESC
        };
        _standardProfiles.Add(Standards.OBNERIA, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// This method validates the accessible structure.
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Validate", "Begin");
      ValidationResult valResult = ValidationResult.PASSED;

      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }

      List<IModelElement> headings = getMethod.Invoke(model);
      // A null or empty heading list fails outright, with the whole model as the element at issue,
      // rather than being treated as not applicable.
      if (headings == null || headings.Count == 0) {
        resList.Add(ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_STYLES_USED, model));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Validate", "Finish");
        return ValidationResult.FAILED;
      }

      // Each heading is cast to ITag and kept only if GetHeadingLevel returns 1.
      List<ITag> topHeadingTaggs = headings.Cast<ITag>().Where(tag => ValidationUtilities.GetHeadingLevel(tag) == 1).ToList();
      int topHeadingCount = topHeadingTaggs.Count();

      // This covers headings that exist with none at level 1, for example only levels 2 and 3. It
      // produces a separate no-H1 failure.
      if (topHeadingCount < 1) {
        resList.Add(ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_STYLES_USED_NO_H1, model));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Validate", "Finish");
        return ValidationResult.FAILED;
      }

      // there should be only one 'Heading 1'
      if (topHeadingCount > 1) {
        // When there are several level-1 headings, all of them are attached to one failed entry.
        // For example, heading levels 1, 2, 1 give a count of 2, and both level-1 tags are listed.
        ValidationResultObject resultObject = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_STYLES_USED_MORE_THAN_1_H1, model);
        resultObject.GetElementsWithIssues().AddRange(topHeadingTaggs);
        resList.Add(resultObject);
        valResult = ValidationResult.FAILED;
      }


      // The result is still PASSED here only when exactly one level-1 heading exists.
      if (valResult == ValidationResult.PASSED) {
        resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAStylesUsed", "Validate", "Finish");
      return valResult;
    }
  }
}
