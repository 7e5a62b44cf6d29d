/*
 * Checks that no container holds more than one child of type H, using the elements returned by
 * ValidationUtilities.GetUnnumberedHeadings as the way to find the containers. Initialize fills in
 * the ID, the fetch delegate, the messages and a PDF/UA-1 profile on its first call only, and
 * Validate relies on all of these, so Initialize must run first. Validate adds one of three things
 * to resList: a single not-applicable entry when the fetch is empty, one failed entry per
 * offending parent, or a single passed entry when no parent fails.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class UnnumberedHeadingsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Constructors
        /// <summary>
        /// Leaves Initialized false so that the first Initialize call runs the setup branch.
        /// </summary>
        public UnnumberedHeadingsAccessibility():base()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "UnnumberedHeadingsAccessibility", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "UnnumberedHeadingsAccessibility", "Finish");
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initializes the validator once and returns true
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
                return true;
            }
            else
            {
                // The flag is set before the profile is added, and the guard above returns early
                // on later calls, so the PDF/UA-1 profile goes into _standardProfiles only once
                // per instance.
                Initialized = true;
                _id = "ACCESS_60";
                // Validate calls this delegate to collect the elements it examines, so it must be
                // assigned before Validate runs.
                this.getMethod = ValidationUtilities.GetUnnumberedHeadings;
                PassedMessage = Validation.Properties.Resources.UNNUMBERED_HEADINGS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.UNNUMBERED_HEADINGS_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_4_HEADINGS,
                    TestName = Validation.Properties.Resources.PDF_UA_7_4_4_UNNUMBERED_HEADINGS,
                    Description = Validation.Properties.Resources.PDF_UA_7_4_4_UNNUMBERED_HEADINGS_DESC
                };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
                return true;
            }
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Begin");
            ValidationResult overallStatus = ValidationResult.PASSED;
            // A disabled validator returns SKIPPED and adds nothing to resList.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> tableHeaders = this.getMethod(model);
            // An empty fetch produces exactly one not-applicable entry and returns without
            // checking any parent.
            if (tableHeaders.Count == 0)  //not applicable
            {
                ValidationResultObject resutlObj = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resutlObj);
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            // Records which parents have already been examined, so a parent with several listed
            // children is counted and reported at most once; Contains compares parents by their
            // default equality.
            List<IEnumerableModelElement> parents = new List<IEnumerableModelElement>();
            foreach (IModelElement element in tableHeaders)
            {
                if (!parents.Contains(element.GetParent()))
                {
                    parents.Add(element.GetParent());
                    // Counts the parent's children whose type is H. For children H, P, H the count
                    // is 2, so a failed entry with index 14-006 is raised against the parent. For
                    // children H, P the count is 1 and nothing is added. The Cast throws if any
                    // child is not an IModelElement.
                    if (element.GetParent().Cast<IModelElement>().Where(x => x.GetElementType() == ElementType.H).ToList().Count > 1)
                    {
                        ValidationResultObject resultObj = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.UNNUMBERED_HEADINGS_FAILED, element.GetParent(), "14-006");
                        resList.Add(resultObj);
                        overallStatus = ValidationResult.FAILED;
                    }
                }

            }

            // The passed entry is added only when no parent failed. On failure the failed entries
            // are already in resList, and FAILED is returned with no passed entry.
            if (overallStatus == ValidationResult.PASSED)
            {
                ValidationResultObject resultObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObj);
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
            return overallStatus;
        }
        #endregion Methods
    }
}
