/*
 * Records the outcome of one validation check: a status, descriptive texts and the model elements
 * flagged with issues. Elements come in through AddElementWithIssue, and page numbers are derived
 * from them by walking each element recursively, where a page element yields its own page number
 * and a container yields its children's pages. GetPages merges these with duplicates removed,
 * while GetFirstPage returns the first page met in insertion order, or -1. GetStatusString maps a
 * status value to display text. The constructor and every method log Begin and Finish through the
 * shared ActionLogger.
 */
using LoggerLibrary;
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    public class ValidationResultObject
    {
        /// <summary>
        /// Backs GetElementsWithIssues, which hands out this same list rather than a copy, so a
        /// caller that changes the returned list changes this object's elements.
        /// </summary>
        private List<IModelElement> _elements = new List<IModelElement>();

        /// <summary>
        /// Starts as untested: strings empty, Result NOT_TESTED, FixObjectId NOT_AVAILABLE, while
        /// AdditionalInfo stays null and ModifiedByUser false.
        /// </summary>
        public ValidationResultObject()
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "ValidationResultObject", "Begin");

            ValidatorId = string.Empty;
            Result = ValidationResult.NOT_TESTED;
            Description = string.Empty;
            Comment = string.Empty;
            MatterhornIndex = string.Empty;
            FixObjectId = FixObjectIds.NOT_AVAILABLE;

            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "ValidationResultObject", "Finish");
        }

        public string ValidatorId { get; set; }
        public FixObjectIds FixObjectId { get; set; }
        public ValidationResult Result { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string MatterhornIndex { get; set; }

        public object AdditionalInfo { get; set; }
        
        public bool ModifiedByUser { get; set; }

        public List<IModelElement> GetElementsWithIssues()
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetElementsWithIssues", "Begin");
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetElementsWithIssues", "Finish");
            return _elements;
        }

        /// <summary>
        /// Returns false and stores nothing for null; no duplicate check is made, so an element
        /// added twice is walked twice by the page methods.
        /// </summary>
        public bool AddElementWithIssue(IModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "AddElementWithIssue", "Begin");
            if (modelElement == null)
            {
                ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "AddElementWithIssue", "Finish");
                return false;
            }

            _elements.Add(modelElement);
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "AddElementWithIssue", "Finish");
            return true;
        }

        /// <summary>
        /// Values not matched by a case, such as a cast integer outside the enum, fall through to
        /// "Unknown".
        /// </summary>
        public static string GetStatusString(ValidationResult res)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Begin");
            switch (res)
            {
                case ValidationResult.NOT_TESTED:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Not Tested";

                case ValidationResult.PASSED:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Passed";

                case ValidationResult.FAILED:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Failed";

                case ValidationResult.NOT_APPLICABLE:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Not Applicable";

                case ValidationResult.USER_VERIFICATION:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "User Verify";
                case ValidationResult.WARNING:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Warning";
                case ValidationResult.SKIPPED:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Skipped";
                case ValidationResult.VERIFIED_PASS:
                    ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
                    return "Verified Pass";

            }

            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetStatusString", "Finish");
            return "Unknown";
        }

        /// <summary>
        /// Depth-first walk: results follow child enumeration order and may repeat pages; an
        /// element that is neither a page element nor a container yields an empty list.
        /// </summary>
        protected List<int> GetPages(IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetPages", "Begin");
            List<int> pageList = new List<int>();

            // Tested before the container case, so an element that is both contributes only its
            // own page number, not its children's.
            if (elem is IPageElement)
                pageList.Add((elem as IPageElement).GetPageNumber());

            else if (elem is IModelElementContainer)
            {
                foreach (IModelElement child in elem as IModelElementContainer)
                {
                    pageList.AddRange(GetPages(child));
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetPages", "Finish");
            return pageList;
        }

        public List<int> GetPages()
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetPages", "Begin");
            List<int> pageList = new List<int>();

            foreach (IModelElement elem in _elements)
            {
                pageList.AddRange(GetPages(elem));
            }

            // Distinct keeps the first occurrence of each page in order, so pages 3, 1, 3 become
            // 3, 1; the result is not sorted.
            List<int> ret = (from int i in pageList select i).Distinct().ToList();
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetPages", "Finish");
            return ret;
        }

        /// <summary>
        /// Uses the same walk as GetPages but without removing duplicates, and picks by order, not
        /// value: elements on pages 5 then 2 give 5.
        /// </summary>
        public int GetFirstPage()
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetFirstPage", "Begin");
            List<int> pageList = new List<int>();

            foreach (IModelElement elem in _elements)
            {
                pageList.AddRange(GetPages(elem));
            }

            // Guards First, which would throw on an empty list; no elements, or none resolving to
            // a page, give -1.
            if (pageList.Any())
            {
                ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetFirstPage", "Finish");
                return pageList.First();
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationResultObject", "GetFirstPage", "Finish");
            return -1;
        }
    }
}
