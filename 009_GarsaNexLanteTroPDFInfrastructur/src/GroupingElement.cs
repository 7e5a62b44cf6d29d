/*
 * Marks which structure tag names count as grouping elements, checking a tag either by its own
 * name or by the standard name returned for it. The list of standard grouping names is built once
 * on first use and then shared by all callers.
 */
using System.Collections.Generic;
using System.Resources;
using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class GroupingElement : RoleMappedElement
    {
        private static IList<string> _groupingElementTypes;

        public GroupingElement(IModelElement modelElement, Interfaces.IStructureElement parent) 
            : base(modelElement, parent)
        {
        }

        /// <summary>
        /// Checks the raw name first and falls back to GetStandardName only when that misses.
        /// List&lt;string&gt;.Contains is case-sensitive, so "sect" matches only if it maps to
        /// "Sect".
        /// </summary>
        internal static bool IsXelementGroupingElement(string itemName)
        {
            bool retVal = false;
            IList<string> stdElements = GetStandardTypeNames();
            retVal = stdElements.Contains(itemName);
            if (!retVal)
            {
                string standardTag = GetStandardName(itemName);
                retVal = stdElements.Contains(standardTag);
            }
            return retVal;
        }

        protected internal static IList<string> GetStandardTypeNames()
        {
            // Filled on the first call only, and the same list instance is returned to every
            // caller afterwards.
            if (_groupingElementTypes == null)
            {
                _groupingElementTypes = new List<string>();
                _groupingElementTypes.Add("Sect");
                _groupingElementTypes.Add("Div");
                _groupingElementTypes.Add("Part");
                _groupingElementTypes.Add("Art");
                _groupingElementTypes.Add("Document");
            }
            return _groupingElementTypes;
        }
    }
}
