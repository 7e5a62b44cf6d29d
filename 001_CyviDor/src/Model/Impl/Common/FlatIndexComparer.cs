/*
 * Orders model elements by the flatIndex stored for each one in the shared
 * ModelElementCollections, so a list sorted with it follows ascending flatIndex. Compare looks up
 * each element's ModelElementInfo by GetID() in modelElementsInfo and subtracts the two indices.
 * Every element compared must already have an entry there.
 */
using System.Collections;
using System.Collections.Generic;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common
{
	public class FlatIndexComparer : IComparer
	{
		// -------------------------------------------------------------------------
		//    Data Members
		// -------------------------------------------------------------------------

		protected readonly ModelElementCollections modelElementCollections;

		// -------------------------------------------------------------------------
		//   Constructors
		// -------------------------------------------------------------------------
		
		public FlatIndexComparer(ModelElementCollections modelElementCollections) 
		{
			ActionLogger.GetInstance.Log("CyviDor", "FlatIndexComparer", "FlatIndexComparer", "Begin");
			this.modelElementCollections = modelElementCollections;
			
			ActionLogger.GetInstance.Log("CyviDor", "FlatIndexComparer", "FlatIndexComparer", "Finish");
		}

		// -------------------------------------------------------------------------
		//   IComparer
		// -------------------------------------------------------------------------

		public virtual int Compare (object x, object y) 
		{
			ActionLogger.GetInstance.Log("CyviDor", "FlatIndexComparer", "Compare", "Begin");
			
			// Reference equality skips the lookups, so an element compared with itself gives 0
			// even without an info entry.
			if (x == y) 
			{
				ActionLogger.GetInstance.Log("CyviDor", "FlatIndexComparer", "Compare", "Finish");
				return 0;
			}

			IModelElement elementX = (IModelElement) x;
			IModelElement elementY = (IModelElement) y;

			// A missing ID gets null from the Hashtable indexer, and the comparison then fails
			// instead of returning a value.
			ModelElementInfo infoX = (ModelElementInfo) modelElementCollections.modelElementsInfo[ elementX.GetID() ];
			ModelElementInfo infoY = (ModelElementInfo) modelElementCollections.modelElementsInfo[ elementY.GetID() ];

			// Only the sign matters to a sort: flatIndex 3 against 7 gives -4, so x sorts before
			// y.
			int difference = infoX.flatIndex - infoY.flatIndex;
			ActionLogger.GetInstance.Log("CyviDor", "FlatIndexComparer", "Compare", "Finish");
			
			return difference;
		}
	}
}
