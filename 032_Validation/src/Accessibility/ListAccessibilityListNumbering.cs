/*
 * Checks that each list (L) element in the model has consistent labels and numbering for
 * accessibility. Initialize must run first, because it sets getMethod, which the model-level
 * Validate uses to fetch the lists before running the per-list Validate on each one. The per-list
 * Validate first calls ValidateListLbls to learn whether the items carry Lbl children, then
 * compares that with the numbering declared in the list's extended attributes. For labelled lists
 * without a None declaration, it derives a numbering from the item text through
 * DeduceListNumbering and DeduceListNumberingFromString. Every finding is appended to the shared
 * resList, and the per-list results fold into one overall result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility {
  internal class ListAccessibilityListNumbering : AccessibilityValidatorImpl,
    IAccessibilityValidator {
    /// <summary>
    /// Only list (L) elements are handled, and GetElementSpecificName returns this array as it is.
    /// </summary>
    protected ElementType[] _supportedElements = { ElementType.L };

    public ListAccessibilityListNumbering() {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "ListAccessibilityListNumbering", "Begin");
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "ListAccessibilityListNumbering", "Finish");
    }

    public override bool Initialize() {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Initialize", "Begin");
      // The guard makes repeated calls harmless, so the id, the messages and the PDF_UA_1 profile
      // are set up only on the first call.
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_10";
        // The model-level Validate gets the lists to check through this delegate, so it has no
        // lists until Initialize has run.
        getMethod = ValidationUtilities.GetLists;
        PassedMessage = Properties.Resources.LIST_STRUCTURAL_PASSED;
        NotApplicableMessage = Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

        var checkProfile = new StandardProfile
        {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.PDF_UA_1,
          CheckpointName = Properties.Resources.PDF_UA_7_6_LISTS,
          TestName = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING,
          Description = Properties.Resources.PDF_UA_7_6_LIST_LIST_NUMBERING_DESC
        };

        _standardProfiles.Add(Standards.PDF_UA_1, checkProfile);
      }
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Initialize", "Finish");
      return true;
    }

    public ElementType[] GetElementSpecificName() {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    /// <summary>
    /// Reports through bContainsLabels whether the LI items carry Lbl children. With no LI children
    /// at all, both groups are empty, so the result is PASSED with false. With two items, one
    /// labelled and one not, it adds a mixed-structure failure entry and returns FAILED with false.
    /// </summary>
    public ValidationResult ValidateListLbls(ITag list, ref List<ValidationResultObject> resList, ref bool bContainsLabels) {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "ValidateListLbls", "Begin");
      var retValue = ValidationResult.PASSED;
      // Any child other than LI or Caption fails at once, without adding an entry and without
      // setting bContainsLabels, so the caller's value stays as it was passed in.
      if (list.Cast<IModelElement>().Where(elem => elem.GetElementType() != ElementType.LI && elem.GetElementType() != ElementType.Caption).ToList().Count > 0) {
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "ValidateListLbls", "Finish");
        return ValidationResult.FAILED;
      }
      var listItems = list.Cast<IModelElement>().Where(elem => elem.GetElementType() == ElementType.LI).Select(elem => (ITag)elem).ToList();
      // An item counts as labelled when any of its direct children is Lbl, so the two filters
      // split the items into disjoint groups.
      var labelledListItems = listItems.Where(elem => {
        var listLbls = elem.Cast<IModelElement>().Where(child => child.GetElementType() == ElementType.Lbl).ToList();
        return listLbls.Count > 0;
      }).ToList();

      var unlabelledListItems = listItems.Where(elem => {
        var listLbls = elem.Cast<IModelElement>().Where(child => child.GetElementType() == ElementType.Lbl).ToList();
        return listLbls.Count == 0;
      }).ToList();

      // Mixing labelled and unlabelled items is the one case here that records an entry, and it is
      // tagged with the list-structure FixObjectId.
      if (labelledListItems.Count > 0 && unlabelledListItems.Count > 0) {
        var resEntry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.LIST_ITEMS_CONTAIN_MIX, list);
        resEntry.FixObjectId = FixObjectIds.INCORRECT_LIST_STRUCTURE;
        resList.Add(resEntry);
        retValue = ValidationResult.FAILED;
        bContainsLabels = false;
      }
      else if (labelledListItems.Count > 0) {
        bContainsLabels = true;
      }
      else {
        bContainsLabels = false;
      }
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "ValidateListLbls", "Finish");
      return retValue;
    }

    /// <summary>
    /// Classifies one item's text by its first non-white-space character and returns that character
    /// through basis. Digits give Decimal, and letters in the Roman numeral sets give UpperRoman or
    /// LowerRoman. A lower 'o' gives Circle, and other letters give LowerAlpha or UpperAlpha by
    /// case. Anything else, such as a bullet symbol, stays Unknown but still sets basis. For
    /// example, "c) third" gives LowerRoman with basis "c", which DeduceListNumbering may later
    /// change to LowerAlpha.
    /// </summary>
    protected string DeduceListNumberingFromString(string contents, ref string basis) {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumberingFromString", "Begin");
      var listNumbering = "Unknown";
      char[] UpperRomanNumberals = { 'I', 'V', 'X', 'M', 'C', 'L', 'D' };
      char[] LowerRomanNumberals = { 'i', 'v', 'x', 'm', 'c', 'l', 'd' };
      // An empty trim-character array makes TrimStart remove leading white space.
      contents = contents.TrimStart(new char[] { });
      // Text that is empty after trimming returns Unknown and leaves basis as the caller passed
      // it.
      if (contents.Length > 0) {
        var firstChar = contents[0];
        if (char.IsDigit(firstChar)) {
          listNumbering = "Decimal";
        }
        else if (char.IsLetter(firstChar)) {
          if (UpperRomanNumberals.Contains(firstChar)) {
            listNumbering = "UpperRoman";
          }
          else if (LowerRomanNumberals.Contains(firstChar)) {
            listNumbering = "LowerRoman";
          }
          else {
            if (firstChar == 'o') {
              listNumbering = "Circle";
            }
            else {
              if (char.IsLower(firstChar)) {
                listNumbering = "LowerAlpha";
              }
              else {
                listNumbering = "UpperAlpha";
              }
            }
          }
        }
        basis = firstChar.ToString(System.Globalization.CultureInfo.InvariantCulture);
      }
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumberingFromString", "Finish");
      return listNumbering;
    }

    /// <summary>
    /// Derives one numbering for the whole list from its LI children in order, skipping items with
    /// blank text or no basis. The first classified item seeds the result, and each later item must
    /// agree with it, except that Roman and alphabetic guesses of the same case merge to the
    /// alphabetic one. Any other disagreement adds a warning to resList and returns Unknown at
    /// once, so the caller can receive Unknown with an entry already recorded.
    /// </summary>
    protected string DeduceListNumbering(ITag tag, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumbering", "Begin");
      var listNumbering = "Unknown";
      var labels = tag.Cast<IModelElement>().Where(elem => elem.GetElementType() == ElementType.LI).Select(elem => (ITag)elem).ToList();
      var contents = "";
      var prevBasis = "";
      var seeded = false;
      for (var i = 0; i < labels.Count; i++) {
        var label = labels.ElementAt(i);
        var basis = "";
        contents = ValidationUtilities.GetTextInTag(label);
        if (String.IsNullOrWhiteSpace(contents)) {
          continue;
        }
        var numbering = DeduceListNumberingFromString(contents, ref basis);
        if (String.IsNullOrWhiteSpace(basis)) {
          continue;
        }
        var basisInd = basis[0];
        // A Roman-looking letter or an 'o' that directly follows its alphabetic predecessor is
        // treated as alphabetic. With items "b." then "c.", 'c' minus one is 'b', which matches
        // prevBasis, so LowerRoman becomes LowerAlpha. Likewise "n." then "o." turns Circle into
        // LowerAlpha.
        if (numbering == "LowerRoman" || numbering == "Circle") {
          if (prevBasis == Char.ConvertFromUtf32(basisInd - 1)) {
            numbering = "LowerAlpha";
          }
        }
        // Upper case has only the Roman case, since Circle comes from a lower 'o'. For example,
        // "B" then "C" turns UpperRoman into UpperAlpha.
        if (numbering == "UpperRoman") {
          if (prevBasis == Char.ConvertFromUtf32(basisInd - 1)) {
            numbering = "UpperAlpha";
          }
        }
        // prevBasis moves only for items that reach this point, so a skipped blank item does not
        // break the predecessor check between its neighbours.
        prevBasis = basis;

        // The first item that reaches this point seeds the result, so items skipped for blank text
        // do not cause later items to count as a mismatch.
        if (!seeded) {
          seeded = true;
          listNumbering = numbering;
        }
        else {
          if (numbering != listNumbering) {
            // Decimal never merges with another style, so a digit item in a lettered list ends the
            // deduction with a warning. A Decimal seed meeting a lettered item reaches the final
            // else branch and gets the same outcome.
            if (numbering == "Decimal") {
              var warnEntry = ValidationUtilities.CreateWarningEntry(sID, ValidationUtilities.ResManager.GetString("WARNING_UNABLE_TO_DETERMINE_LISTNUMBERING"), tag);
              resList.Add(warnEntry);
              ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumbering", "Finish");
              return "Unknown";
            }
            // With items "A", "C", 'A' seeds UpperAlpha. 'C' is not adjacent to 'A', so it stays
            // UpperRoman after the predecessor check, but it is merged back to UpperAlpha here.
            if ((listNumbering == "UpperRoman" && numbering == "UpperAlpha") || (listNumbering == "UpperAlpha" && numbering == "UpperRoman")) {
              listNumbering = "UpperAlpha";
            }
            else if ((listNumbering == "LowerRoman" && numbering == "LowerAlpha") || (listNumbering == "LowerAlpha" && numbering == "LowerRoman")) {
              listNumbering = "LowerAlpha";
            }
            else {
              var warnEntry = ValidationUtilities.CreateWarningEntry(sID, ValidationUtilities.ResManager.GetString("WARNING_UNABLE_TO_DETERMINE_LISTNUMBERING"), tag);
              resList.Add(warnEntry);
              ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumbering", "Finish");
              return "Unknown";
            }
          }
        }
      }
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "DeduceListNumbering", "Finish");
      return listNumbering;
    }

    /// <summary>
    /// Combines the label check with the declared numbering. An unlabelled list passes only when no
    /// numbering, or None, is declared. A labelled list declared None stops after the label check.
    /// Otherwise the declared value is compared with the deduced one: a match passes, and an empty
    /// declaration fails when a style can be deduced or warns when it cannot. A differing deduced
    /// style warns, and an Unknown deduction against a declared value asks for user verification.
    /// </summary>
    public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Begin");
      var result = ValidationResult.PASSED;
      var hasLabels = false;
      // The entry count before the checks lets the unlabelled branch tell whether the label check
      // actually recorded a finding.
      var entries = resList.Count;
      var listLabelsResult = ValidateListLbls(tag, ref resList, ref hasLabels);
      if (listLabelsResult != ValidationResult.PASSED) {
        if (result == ValidationResult.PASSED) {
          result = listLabelsResult;
        }
      }
      // A null extended-attributes object or a null numbering becomes an empty string, which is
      // treated the same as no declared numbering.
      var listExt = (IListTagExtendedAttributes)tag.GetExtendedAttributes();
      var listNumbering = listExt?.GetListNumbering() ?? string.Empty;
      if (!hasLabels) {
        if (listNumbering == "None" || string.IsNullOrEmpty(listNumbering)) {
          // no labels AND list numbering = None: the label check result when it reported its failure
          ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
          // A FAILED label check counts only if it added an entry. Mixed items return FAILED,
          // while a non-LI child adds nothing, so this path returns PASSED.
          return resList.Count > entries ? result : ValidationResult.PASSED;
        }
        else {
          // no labels AND list numbering is specified: FAILED
          var resEntry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.NO_LABELS_LNUMBERING_NOT_NONE, tag);
          resEntry.FixObjectId = FixObjectIds.NO_LABELS_LISTNUM_NOT_NONE;
          // AdditionalInfo holds None, the only numbering this method accepts for an unlabelled
          // list.
          resEntry.AdditionalInfo = "None";
          resList.Add(resEntry);
          ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
          return ValidationResult.FAILED;
        }
      }
      // at this point, hasLabels is guaranteed to be true
      // if the list numbering is None, do not run the remainder of validation
      if (listNumbering == "None") {
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return result;
      }
      // DeduceListNumbering may add its own warning here, before this method adds any entry of its
      // own below.
      var deducedList = DeduceListNumbering(tag, ref resList);
      if (listNumbering == deducedList) {
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return ValidationResult.PASSED;
      }
      // numbering mismatch
      if (string.IsNullOrEmpty(listNumbering)) {
        if (deducedList != "Unknown") {
          // The deduced style goes into both the message and AdditionalInfo. For example, an empty
          // declaration with items "1.", "2." fails and names Decimal.
          var resEntry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Properties.Resources.FAILED_LIST_NUMBERING_NOT_SPECIFIED, deducedList), tag);
          resEntry.AdditionalInfo = deducedList;
          resEntry.FixObjectId = FixObjectIds.INCORRECT_LIST_NUMBERING;
          resList.Add(resEntry);
          result = ValidationResult.FAILED;
          ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
          return result;
        }
        // When nothing is declared and no style can be deduced, the result is only a warning, with
        // None as AdditionalInfo.
        var noDetectionWarnEntry = ValidationUtilities.CreateWarningEntry(sID, string.Format(Properties.Resources.WARNING_LIST_NUMBERING_UNKNOWN, "None"), tag);
        noDetectionWarnEntry.FixObjectId = FixObjectIds.UNSPECIFIED_LIST_NUMBERING;
        noDetectionWarnEntry.AdditionalInfo = "None";
        resList.Add(noDetectionWarnEntry);
        result = ValidationResult.WARNING;
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return result;
      }

      // if the list numbering is not an empty string, and if it can be determined
      // throw out a warning that the list numbering is wrong
      if (deducedList != "Unknown") {
        var warnEntry = ValidationUtilities.CreateWarningEntry(sID, String.Format(Properties.Resources.WARNING_INCONSISTENT_LISTNUMBERING, listNumbering, deducedList), tag);
        warnEntry.FixObjectId = FixObjectIds.INCORRECT_LIST_NUMBERING;
        warnEntry.AdditionalInfo = deducedList;
        resList.Add(warnEntry);
        result = ValidationResult.WARNING;
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return result;
      }
      // otherwise, we can only issue a user verify on the list numbering
      var userVerifyEntry = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(Properties.Resources.USER_VERIFY_LISTNUMBERING, listNumbering), tag);
      resList.Add(userVerifyEntry);
      result = ValidationResult.USER_VERIFICATION;
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
      return result;
    }

    /// <summary>
    /// Runs the per-list check on every list and keeps the first result that is not PASSED, in list
    /// order, so a later FAILED does not replace an earlier WARNING. A passed summary entry is
    /// added only when every list passed. A disabled validator returns SKIPPED with no entries, and
    /// a null or empty list set gives one not-applicable entry.
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Begin");
      var result = ValidationResult.PASSED;
      if (!Enabled) {
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }
      var results = getMethod(model);
      if (results == null || results.Count == 0) {
        var naEntry = ValidationUtilities.CreateNotApplicableEntry(sID, Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE);
        resList.Add(naEntry);
        ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
        return ValidationResult.NOT_APPLICABLE;
      }
      foreach (ITag tag in results) {
        var tmpResult = Validate(tag, ref resList);
        if (tmpResult != ValidationResult.PASSED) {
          if (result == ValidationResult.PASSED) {
            result = tmpResult;
          }
        }
      }
      if (result == ValidationResult.PASSED) {
        var passedEntry = ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.LIST_STRUCTURAL_PASSED);
        resList.Add(passedEntry);
      }
      ActionLogger.GetInstance.Log("Validation", "ListAccessibilityListNumbering", "Validate", "Finish");
      return result;
    }
  }
}
