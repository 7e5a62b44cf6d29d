/*
 * Under the Section 508 tab-order rule, checks that every page holding a Widget annotation has its
 * tab order set to structure order, "S". Initialize sets the annotation source, the messages, the
 * id and the S508 profile. The public Validate gathers the distinct pages that hold widgets and
 * passes them to the protected overload, which adds one failed entry per page whose Tabs value is
 * not "S". The public method then adds a passed entry when nothing failed.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Pages containing active annotations shall have the Tab Order Structure (S) set
    /// </summary>
    class FormAnnotationsAccessibilityTabOrder : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The comparison against this value is exact, so any other Tabs value fails, and so does a
        /// page with no Tabs value.
        /// </summary>
        private const string Structure = "S";

        /// <summary>
        /// Returned as is by GetElementSpecificName. The only element type listed is Annotation.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Annotation };

        public FormAnnotationsAccessibilityTabOrder()
        {
            Initialized = false;
        }

        /// <summary>
        /// Idempotent, so the S508 profile is added only on the first call.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Initialize", "Begin");
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            getMethod = ValidationUtilities.GetAnnotations;
            PassedMessage = Validation.Properties.Resources.S508_TAB_ORDER_PASSED;
            NotApplicableMessage = Validation.Properties.Resources.S508_TAB_ORDER_NOT_APPLICABLE;

            _id = "ACCESS_17";

            StandardProfile profile3 = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.Resources.S508,
                CheckpointName = Validation.Properties.Resources.S508_N,
                TestName = Validation.Properties.Resources.S508_N_TAB_ORDER,
                Description = Validation.Properties.Resources.S508_N_TAB_ORDER_DESC
            };
            _standardProfiles.Add(Standards.S508, profile3);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Reports only failures. The passed entry is left to the public Validate, so this overload
        /// adds nothing to retList when every page has "S".
        /// </summary>
        protected ValidationResult Validate(IModel model, List<int> pageNumbers, ref List<ValidationResultObject> retList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Find which pages don't contain the S Structure
            foreach (int i in pageNumbers.Where(pageNum => model.GetPage(pageNum).GetTabs() != Structure))
            {
                // Page numbers are zero-based here and shown one-based in the message, so page 0
                // appears as page 1. The entry targets the page object and carries the
                // PAGE_TAB_ORDER fix id.
                ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FAILED_S508_TAB_ORDER, i + 1), model.GetPage(i));
                entry.FixObjectId = FixObjectIds.PAGE_TAB_ORDER;
                retList.Add(entry);
                res = ValidationResult.FAILED;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Finish");
            return res;
        }

        /// <summary>
        /// getMethod, set by Initialize, supplies all annotations. A null or empty list means not
        /// applicable, while a list with no Widget annotations reaches the overload with no pages
        /// and ends as PASSED.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Begin");
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> objectList = getMethod(model);
            if (objectList == null || objectList.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Get pages with Widget Annotations
            var widgetAnnotations = objectList.Cast<IAnnotation>().Where(annotation => annotation.GetSubtype() == "Widget");
            // Annotations other than widgets are ignored, so their pages are never checked.
            var pagesWithWidgets = widgetAnnotations.Select(annotation => annotation.GetPageNumber());

            // We only need distinct page numbers
            List<int> pageNums = pagesWithWidgets.Distinct().OrderBy(name => name).ToList();

            // Page numbers go in distinct and ascending, so widgets on pages 3, 1 and 3 give [1,
            // 3] and each page gets at most one failed entry, in page order.
            ValidationResult validatedRes = Validate(model, pageNums, ref resList);
            // The passed entry is added only when no page failed.
            if (validatedRes == ValidationResult.PASSED)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FormAnnotationsAccessibilityTabOrder", "Validate", "Finish");
            return validatedRes;
        }
    }
}
