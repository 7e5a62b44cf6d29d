/*
 * Groups the tables kept for one page: its leaf elements and annotations, several maps keyed by
 * element ID, and two-way bookkeeping for text runs split into parts. Each table starts empty, and
 * only pageNum is set at construction.
 */
using System.Collections;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common
{
	public class PageElementsCollections
	{
		// -------------------------------------------------------------------------
		//    Data Members
		// -------------------------------------------------------------------------

		public readonly int pageNum;

		public readonly IList leafElements = new ArrayList();
		public readonly IList annotations = new ArrayList();

		/// <summary>
		/// PhysicalPositionComparer looks boxes up by element ID and casts them to ASFixedRect, so
		/// a table of this shape can be handed to its constructor.
		/// </summary>
		public readonly IDictionary elementIDToASFixedRectBBox = new Hashtable();
		public readonly IDictionary elementIDToLocationASFixedRectBBox = new Hashtable();
        public readonly IDictionary elementIDToPdeElement = new Hashtable();

        /// <summary>
        /// Kept in step with partIDsToOriginalSplitTextRun below, so a split run and its parts can
        /// be found from either side.
        /// </summary>
        public readonly IDictionary splitTextRunIDsToParts = new Hashtable();
        public readonly IDictionary partIDsToOriginalSplitTextRun = new Hashtable();

		// -------------------------------------------------------------------------
		//    Constructors & Destructors
		// -------------------------------------------------------------------------

		public PageElementsCollections(int pageNum)
		{
			ActionLogger.GetInstance.Log("CyviDor", "PageElementsCollections", "PageElementsCollections", "Begin");

			this.pageNum = pageNum;
			
			ActionLogger.GetInstance.Log("CyviDor", "PageElementsCollections", "PageElementsCollections", "Finish");
		}
	}
}
