/*
 * Checks that the header cells of simple tables carry a scope, for ACCESS_92 under OBNERIA and for
 * ACCESS_208 under OBNERIA_2018 Section E. Both classes get tables from
 * ValidationUtilities.GetTables, keep only the simple ones, and pass each TH cell to the per-cell
 * Validate inherited from THAccessibilityScope, with TreatMissingScopeAs set to FAILED. The
 * per-cell results are folded into one overall result, and a passed entry is added only when that
 * result stays PASSED. The two classes differ only in how a table counts as simple: the first uses
 * ValidationUtilities.IsSimpleTable, and Section E uses a fixed list of TableType values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

namespace Validation.Accessibility {
  /// <summary>
  /// Implementation of ACCESS_92: OBNERIA Simple Tables Scope 
  /// </summary>
  internal class OBNERIASimpleTablesScope : THAccessibilityScope {

    /// <summary>
    /// Initializes OBNERIA Simple Tables Scope validator
    /// </summary>
    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_92";
        getMethod = ValidationUtilities.GetTables;
        PassedMessage = Properties.Resources.OBNERIA_SIMPLE_TABLES_PASSED;
        NotApplicableMessage = Properties.Resources.OBNERIA_SIMPLE_TABLES_NOT_APPLICABLE;
        // Tells the inherited per-cell check to report a TH cell without a scope as FAILED.
        TreatMissingScopeAs = ValidationResult.FAILED;

        StandardProfile standardProfile = new StandardProfile {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.OBNERIA,
          CheckpointName = Properties.Resources.OBNERIA_5_LISTS_AND_TABLES,
          TestName = Properties.Resources.OBNERIA_5_9_SCOPE,
          Description = Properties.Resources.OBNERIA_5_9_SCOPE_DESC
        };
        _standardProfiles.Add(Standards.OBNERIA, standardProfile);
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Initialize", "Finish");
      return true;
    }


    /// <summary>
    /// Finds tables that are considered "simple" (i.e. no spanning), and validate all TD within that table have a proper scope tag.
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Validate", "Begin");
      ValidationResult valResult = ValidationResult.PASSED;

      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }

      // Get all tables and extract ones that are simple
      List<IModelElement> tables = getMethod.Invoke(model).Cast<IModelElement>().Where(table => ValidationUtilities.IsSimpleTable(table as ITag)).ToList();

      // A model with no tables, or with no table that passes IsSimpleTable, gets one
      // not-applicable entry and returns NOT_APPLICABLE.
      if (!tables.Any()) {
        resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Validate", "Finish");
        return ValidationResult.NOT_APPLICABLE;
      }

      foreach (IModelElement tableElement in tables) {
        ITag table = tableElement as ITag;

        // IsSimpleTable is applied again to each table that the filter above already kept.
        if (ValidationUtilities.IsSimpleTable(table)) {
          // Only TH elements inside the table are checked; TD cells are not visited.
          foreach (IModelElement cell in ValidationUtilities.GetElementsOfType(table, ElementType.TH)) {
            // resList is passed by ref, so the per-cell check works on the caller's own list and
            // can append its entries to it directly.
            ValidationResult temp = base.Validate(cell, ref resList);
            // Once FAILED is seen it sticks; otherwise the latest cell result replaces the running
            // one. Traced: PASSED, WARNING, FAILED, PASSED ends as FAILED, while PASSED, WARNING,
            // PASSED ends as PASSED because the last non-failed result wins.
            if (temp == ValidationResult.FAILED) {
              valResult = ValidationResult.FAILED;
            } else if (valResult != ValidationResult.FAILED) {
              valResult = temp;
            }
          }
        }
      }

      // The summary passed entry is added only when the folded result is PASSED. Any other result
      // is returned with only the per-cell entries in the list.
      if (valResult == ValidationResult.PASSED) {
        resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Validate", "Finish");
        return ValidationResult.PASSED;
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScope", "Validate", "Finish");
      return valResult;
    }
  }

  /// <summary>
  /// Implementation of ACCESS_208: OBNERIA Simple Tables Scope ; Section E
  /// </summary>
  internal class OBNERIASimpleTablesScopeSection_E : OBNERIASimpleTablesScope {

    /// <summary>
    /// Holds the table types Section E treats as simple. It is filled once in Initialize, so
    /// repeated Initialize calls never add the types twice.
    /// </summary>
    private List<TableType> simpleTypes = new List<TableType>();

    public override bool Initialize() {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Initialize", "Begin");
      // This override replaces the base Initialize entirely, so the ACCESS_92 id and the OBNERIA
      // profile are never registered for this instance, and every setting it needs is repeated
      // here.
      if (Initialized) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Initialize", "Finish");
        return true;
      }

      Initialized = true;
      _id = "ACCESS_208";
      getMethod = ValidationUtilities.GetTables;
      PassedMessage = Properties.Resources.OBNERIA_SIMPLE_TABLES_PASSED;
      NotApplicableMessage = Properties.Resources.OBNERIA_SIMPLE_TABLES_NOT_APPLICABLE;
      TreatMissingScopeAs = ValidationResult.FAILED;

      // Three layouts are accepted: a single column header only, a single row header only, or one
      // of each. Any other TableType returned by GetTableType is excluded.
      simpleTypes.Add(TableType.SingleColumnHeaderOnly);
      simpleTypes.Add(TableType.SingleColumnHeaderSingleRowHeader);
      simpleTypes.Add(TableType.SingleRowHeaderOnly);

      StandardProfile standardProfile = new StandardProfile {
        StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
        StandardName = Properties.Resources.OBNERIA_2018,
        CheckpointName = Properties.Resources.OBNERIA_SECTION_E,
        TestName = Properties.Resources.OBNERIA_CHECKPOINT_E6,
        Description = Properties.Resources.OBNERIA_CHECKPOINT_E6_DESC
      };
      _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);

      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// Finds tables that are considered "simple" (i.e. no spanning), and validate all TD within that table have a proper scope tag.
    /// </summary>
    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Validate", "Begin");
      ValidationResult valResult = ValidationResult.PASSED;

      if (!Enabled) {
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }

      // Get all tables and extract ones that are simple
      List<IModelElement> tables = getMethod.Invoke(model).Cast<IModelElement>().Where(table => simpleTypes.Contains(new TableUtilities(table as ITag).GetTableType())).ToList();

      // A table passes the filter when TableUtilities.GetTableType returns one of the simpleTypes.
      // If no table passes, the result is NOT_APPLICABLE.
      if (!tables.Any()) {
        resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Validate", "Finish");
        return ValidationResult.NOT_APPLICABLE;
      }

      foreach (IModelElement tableElement in tables) {
        // There is no second simple-table test here, because the filter above already applied
        // simpleTypes. The TH fold below works the same way as in the base class.
        foreach (IModelElement cell in ValidationUtilities.GetElementsOfType(tableElement as ITag, ElementType.TH)) {
          ValidationResult temp = base.Validate(cell, ref resList);
          if (temp == ValidationResult.FAILED) {
            valResult = ValidationResult.FAILED;
          }
          else if (valResult != ValidationResult.FAILED) {
            valResult = temp;
          }
        }
      }

      if (valResult == ValidationResult.PASSED) {
        resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
        LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Validate", "Finish");
        return ValidationResult.PASSED;
      }

      LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIASimpleTablesScopeSection_E", "Validate", "Finish");
      return valResult;
    }
  }
}
