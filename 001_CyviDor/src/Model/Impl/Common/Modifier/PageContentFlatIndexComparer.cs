/*
 * Orders page content elements by the flat index that the base FlatIndexComparer computes. When
 * two different parts of one split text run tie, it orders them by their position in that run's
 * parts list. The tie-break reads two caller-supplied dictionaries: one maps from a part to its
 * original run, the other from that run to its parts.
 */
using System.Collections;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public class PageContentFlatIndexComparer : FlatIndexComparer
    {
        /// <summary>
        /// Keyed by a part's ID; each value is the original split text run that part came from.
        /// </summary>
        private readonly IDictionary partsToOriginalSplitTextRun;
        /// <summary>
        /// Keyed by an original run's ID; each value is the list of that run's parts, whose order
        /// decides ties.
        /// </summary>
        private readonly IDictionary splitTextRunsToParts;

        public PageContentFlatIndexComparer(ModelElementCollections modelElementCollections, IDictionary partsToOriginalSplitTextRun, IDictionary splitTextRunsToParts) :
            base(modelElementCollections)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                "PageContentFlatIndexComparer", "Begin");
            
            this.partsToOriginalSplitTextRun = partsToOriginalSplitTextRun;
            this.splitTextRunsToParts = splitTextRunsToParts;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                "PageContentFlatIndexComparer", "Finish");
        }

        public override int Compare(object x, object y)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                "Compare", "Begin");
            
            // Identical references are equal without consulting the base index or the split maps.
            if (x == y)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                    "Compare", "Finish");
                
                return 0;
            }

            int compareResult = base.Compare(x, y);
            // A base tie is resolved through the split-run maps, so x must be a text run whose ID
            // is a key in partsToOriginalSplitTextRun, and its original run's ID must be a key in
            // splitTextRunsToParts.
            if (compareResult == 0)
            {
                ITextRun splitTextRun = (ITextRun)x;
                IModelElement originalSplitTextRun = (IModelElement)partsToOriginalSplitTextRun[splitTextRun.GetID()];
                IList parts = (IList)splitTextRunsToParts[originalSplitTextRun.GetID()];
                
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                    "Compare", "Finish");
                
                // Difference of list positions: with parts [a, b, c], comparing c to a gives 2 - 0
                // = 2, so c sorts after a.
                return parts.IndexOf(x) - parts.IndexOf(y);
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentFlatIndexComparer", 
                    "Compare", "Finish");
                
                return compareResult;
            }
        }
    }
}
