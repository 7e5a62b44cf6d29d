/*
 * Groups a flat list of page elements into a table-of-contents entry: annotation elements and text
 * runs go into two lists, and the text runs set the entry's page number and vertical bounds. The
 * constructor runs Initialization once, and Initialization can be called again to add more
 * elements. Equality depends on LeftRight alone.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Structure
{
    internal class PDFTOC
    {
        #region Constructor
        internal PDFTOC(List<BasicElement> basics)
        {
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "PDFTOC", "Begin");
            Initialization(basics);
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "PDFTOC", "Finish");
        }
        #endregion
        #region Attributes
        internal List<BasicElement> Annot { get; private set; }

        internal List<BasicElement> Reference { get; private set; }

        internal int LeftRight { get; set; }

        internal int Top { get; set; }

        internal int Bottom { get; set; }

        internal PDFTOC Parent { get; set; }
        #endregion
        #region Method Overriding
        /// <summary>
        /// Two entries are equal when their LeftRight values match, whatever their lists, bounds or
        /// page; a null or non-PDFTOC argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "Equals", "Begin");
            bool isEqual = false;

            PDFTOC toc = obj as PDFTOC;
            if (toc != null)
            {
                isEqual = toc.LeftRight == LeftRight;
            }

            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "Equals", "Finish");
            return isEqual;
        }

        public override int GetHashCode()
        {
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "GetHashCode", "Begin");
            int hash = base.GetHashCode();
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "GetHashCode", "Finish");
            return hash;
        }
        #endregion
        #region Methods
        internal void Initialization(List<BasicElement> basics)
        {
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "Initialization", "Begin");
            // The lists are created only once, so a later call appends to the existing lists and
            // recomputes the bounds over all elements gathered so far.
            if (Annot == null)
            {
                Annot = new List<BasicElement>();
            }

            if (Reference == null)
            {
                Reference = new List<BasicElement>();
            }

            // Elements that are neither annotations nor text runs are dropped.
            basics.ForEach(b =>
            {
                if (b is AnnotationElement)
                {
                    Annot.Add(b);
                }
                else if (b is TextRunElement)
                {
                    Reference.Add(b);
                }
            });

            // With no text runs, PageNumber, Top and Bottom keep their earlier values, which are
            // zero after the constructor.
            if (Reference.Count > 0)
            {
                // The page comes from the first text run in input order, so runs on other pages do
                // not change it.
                PageNumber = Reference.FirstOrDefault().PageNumber;
                // Sorting in descending order and taking the last element gives the smallest
                // Bottom, so bottoms 50, 30 and 70 give 30.
                Bottom = Reference.OrderByDescending(b => b.LocationInformation.Bottom).LastOrDefault().LocationInformation.Bottom;
                // FirstOrDefault picks the largest Top, e.g. tops 50, 30 and 70 give 70.
                Top = Reference.OrderByDescending(b => b.LocationInformation.Top).FirstOrDefault().LocationInformation.Top;
            }
            ActionLogger.GetInstance.Log("Structure", "PDFTOC", "Initialization", "Finish");
        }
        #endregion

        public int PageNumber { get; set; }
    }
}
