/*
 * Checks the tab order of each page that holds at least one annotation and fails every such page
 * whose tab order is not "S". The public Validate collects annotations through getMethod and
 * reduces them to a sorted list of distinct page numbers. It passes that list to the protected
 * overload, which adds one failed entry per bad page. A passed entry is added only when no page
 * failed, and having no annotations gives a single not-applicable entry. MatterhornIndex is
 * overwritten for each failing page, so after a run it holds the value for the last failed page.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;



namespace Validation.Accessibility
{
    internal class PageAccessibilityTabOrder : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// This is the tab order value accepted as structure order. Any other value, including null
        /// or empty, fails.
        /// </summary>
        public const string Structure = "S";

        protected ElementType[] _supportedElements = { ElementType.Annotation };

        public PageAccessibilityTabOrder()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "PageAccessibilityTabOrder", "Begin");
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "PageAccessibilityTabOrder", "Finish");
        }

        #region IValidator Interface
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                // The annotations fetched here decide which pages are examined, so pages without
                // annotations are never checked.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Validation.Properties.Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TAB_ORDER_NOT_APPLICABLE;
                _id = "ACCESS_15";

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER,
                    TestName = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST_DESC,
                };

                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Page numbers are zero-based indexes passed to model.GetPage. Users see them as item + 1.
        /// This overload adds only failed entries.
        /// </summary>
        protected ValidationResult Validate(
            IModel model, List<int> pageNumbers,
            ref List<ValidationResultObject> retList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Begin");
            var status = ValidationResult.PASSED;

            // Tabs are compared by exact string equality, so a lower-case "s" fails just as "R" or
            // a missing value does.
            List<int> failed = pageNumbers.Cast<int>()
                            .Where((pageNum) => model.GetPage(pageNum).GetTabs() != Structure)
                            .ToList();
            foreach (var item in failed)
            {
                // An empty or missing tab value gets "28-008", and any other value that is not "S"
                // gets "28-009". For example, page index 2 with tabs "R" produces a message
                // showing page 3 with index "28-009".
                if (String.IsNullOrEmpty(model.GetPage(item).GetTabs()))
                {
                    // MatterhornIndex is a member, so this assignment lasts after Validate
                    // returns.
                    MatterhornIndex = "28-008";
                }
                else
                {
                    MatterhornIndex = "28-009";
                }
                var entry = ValidationUtilities.CreateFailedEntry(sID, String.Format(Validation.Properties.Resources.FAILED_TAB_ORDER, (item + 1).ToString()),
                                                                    model.GetPage(item), MatterhornIndex);
                entry.FixObjectId = FixObjectIds.PAGE_TAB_ORDER;
                retList.Add(entry);
                status = ValidationResult.FAILED;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Finish");
            return status;
        }

        public override ValidationResult Validate(
            IModel model,
            ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Begin");
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> annots = this.getMethod(model);
            // A null result and an empty list are both treated as not applicable.
            if (annots == null || annots.Count == 0)
            {
                var notApplicable = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(notApplicable);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Each element is treated as an IAnnotation. For example, annotations on pages 3, 0
            // and 3 give [0, 3], so each page is checked once and in ascending order.
            List<int> pages = annots.Cast<IAnnotation>().Select((annotation) => annotation.GetPageNumber())
                                    .Distinct().OrderBy((name) => name).ToList();

            // The overload appends its failed entries to resList directly.
            var validate = Validate(model, pages, ref resList);
            // The passed entry is added here rather than in the overload, so it appears only when
            // no page failed.
            if (validate == ValidationResult.PASSED)
            {
                var notApplicable = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(notApplicable);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PageAccessibilityTabOrder", "Validate", "Finish");
            return validate;
        }
        #endregion
    }
}
