/*
 * Sorts the header IDs a table cell links to into TH tags of its table that carry those IDs and
 * IDs matching no TH, appending both to lists the caller owns. The table's TH scan is cached
 * between calls.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{

    public class TableUtilitiesHelper
    {
        protected ITag currentTable;
        protected List<IModelElement> currentTHs;
        protected string[] THIds;

        public bool isValidLinkedHeaders(ITag cell, ITag table, ref List<ITag> validHeaders, ref List<string> invalidHeaders)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilitiesHelper", "isValidLinkedHeaders", "Begin");
            bool valid = true;

            var tableCellTagEAs = cell.GetExtendedAttributes() as ITableCellTagExtendedAttributes;
            var headerIds = tableCellTagEAs.GetLinkedHeaders();

            var ids = headerIds.ToArray();

            // This is a reference comparison, so only a different table object triggers a fresh TH
            // scan; calls grouped by table reuse the cached list and ID array.
            if (table != currentTable)
            {
                currentTable = table;
                currentTHs = ValidationUtilities.GetElementsOfType(table, ElementType.TH, true);
                THIds = currentTHs.Cast<ITag>().Where(elem => !string.IsNullOrWhiteSpace(elem.GetPdfID())).Select(elem => elem.GetPdfID()).ToArray();
            }
            
            // Both lists are only appended to, so repeated calls accumulate. For example, links
            // h1,h9 against TH IDs h1,h2 add h9 to invalidHeaders and the h1 tag to validHeaders.
            invalidHeaders.AddRange(ids.Cast<string>().Where(id => !THIds.Contains(id)));
            validHeaders.AddRange(currentTHs.Cast<ITag>().Where(elem => ids.Contains(elem.GetPdfID())));

            ActionLogger.GetInstance.Log("Validation", "TableUtilitiesHelper", "isValidLinkedHeaders", "Finish");
            return valid;
        }
    }
}
