/*
 * Holds document-wide lookup tables that other model code shares through one instance, built from
 * non-generic Hashtable and ArrayList objects.
 */
using System.Collections;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common
{
	public class ModelElementCollections 
	{
        public FormXObjectCloningHandler formXObjectCloningHandler;

		/// <summary>
		/// Keyed by element ID with ModelElementInfo values; FlatIndexComparer reads flatIndex from
		/// here.
		/// </summary>
		public readonly IDictionary modelElementsInfo = new Hashtable();
		public readonly IDictionary pages = new Hashtable();
        public readonly IDictionary tagIDsToDirectChildren = new Hashtable();
        public readonly IList rootTagDirectChildren = new ArrayList();
        public readonly IList rootBookmarkDirectChildren = new ArrayList();
        public readonly IDictionary pageNumToAnnotations = new Hashtable();
   }
}
