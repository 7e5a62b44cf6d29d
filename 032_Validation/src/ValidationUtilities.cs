/*
 * Collects model elements from a document model for validation: the elements on one page,
 * annotations optionally filtered by subtype string, and tagged elements of a given ElementType.
 * The model-level methods read the document from the model and, where they cover tagged content,
 * walk its top-level tags first; those that cover untagged content then scan its pages. The
 * tag-level overloads recurse depth-first into child tags, adding a tag's direct matches before
 * those of its subtrees. The page-grouping variant fills two caller-owned Hashtables keyed by page
 * number instead of returning a list. Every method brackets its work with Begin and Finish entries
 * through ActionLogger, so recursive calls log one pair per tag visited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
	public partial class ValidationUtilities
	{
		// Get all model elements on a specific page, both tagged and untagged
        public static List<IPageContentElement> GetElementsOnPage(IModel model, Int32 pageNo)
		{			 			 
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOnPage", "Begin");

			// The result holds elements from tagged content first, gathered by the per-tag
			// overload for each top-level tag. Then come the artifacts and text runs of the
			// matching untagged page, then its annotations. A missing doc, tag root, untagged
			// content or page adds nothing, so an unknown pageNo yields an empty list.
			List <IPageContentElement> retVal = new List<IPageContentElement>();
            List <IModelElement> retValTags = new List<IModelElement>();
			
			IDoc doc = model.GetDoc();
			if (doc != null)
			{
				// Get a reference to all tagged elements on the page
				ITags tagRoot = doc.GetTags();
				if (tagRoot != null)
				{
					List <IModelElement> tagList = tagRoot.Cast<IModelElement>().Select(tag => tag).ToList();
					foreach (ITag tag in tagRoot) {
						retVal.AddRange(GetElementsOnPage(tag, pageNo));
					}
				}
				
				IUntaggedContent untagged = doc.GetUntaggedContent();
				if (untagged != null)
				{
					// Only the first untagged page whose number equals pageNo is used; any later
					// page with the same number is ignored.
					IPage selectedPage = untagged.GetPages().Cast<IPage>().Where(page => page.GetNumber() == pageNo).FirstOrDefault();
					if (selectedPage != null) {
                        // Get a reference to all Artifacts on the page
                        List <IArtifact> artifactList = selectedPage.GetArtifacts().Cast<IArtifact>().Select(art => art).ToList();

                        // Get all potential page Content Elements
                        List <IPageContentElement> elemList = artifactList.Cast <IArtifact>().Select(art => art).
                            Cast<IModelElement>().Where(mod => mod is IPageContentElement).Select(mod => (IPageContentElement)mod).ToList();

                        // Get all Text Runs from all Texts all Artifacts
                        foreach (List <ITextRun> runList in artifactList.Select(
                            art => art.Cast<IModelElement>().Where(element => element is IText).Select(element => (IText)element).ToList()).
                            SelectMany(textList => textList.Select(text => text.Cast<IModelElement>().Where(element => element is ITextRun).
                            Select(element => (ITextRun)element).ToList()))) {
                            // Only two levels are searched: IText elements that are direct
                            // children of an artifact, and ITextRun elements directly under those
                            // texts. All runs come after all page-content artifacts, e.g. one
                            // artifact holding a text with two runs adds the artifact, if it is an
                            // IPageContentElement, and then both runs.
                            elemList.AddRange(runList);
                        }
                        retVal.AddRange(elemList);

                        // Now get all pageElementContent in Annotations and add to retVal
                        elemList = selectedPage.GetAnnotations() == null ? new List<IPageContentElement>() : selectedPage.GetAnnotations().Cast<IModelElement>().Where(mod => mod is IPageContentElement).
                            Select(mod => (IPageContentElement)mod).ToList();
                        // Annotations are also filtered to IPageContentElement; a page whose
                        // annotation collection is null adds nothing here.
                        retVal.AddRange(elemList);
                    }
				}
			}
				
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsOnPage", "Finish");

			return retVal;
        }       

		// Get all untagged annotations across all pages
        public static List<IModelElement> GetUntaggedAnnotations(IModel model)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUntaggedAnnotations", "Begin");

            // Only untagged pages are scanned, and the document and its untagged content are
            // dereferenced directly, so the model must have both. Pages whose annotation
            // collection is null are skipped.
            List<IModelElement> retVal = new List<IModelElement>();

			foreach (IPage page in model.GetDoc().GetUntaggedContent().GetPages()) 
			{
				// Get a reference to all Annotations on the page, convert them to IModelElement
				IAnnotations annots = page.GetAnnotations();
				if (annots != null)
				{
					foreach (IAnnotation annot in annots) 
					{
						// The explicit cast throws InvalidCastException if an annotation does not
						// also implement IModelElement.
						retVal.Add((IModelElement)annot);
					}
				}
			}
				
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUntaggedAnnotations", "Finish");

			return retVal;
        }   

		// Get all annotations, tagged and untagged
		public static List<IModelElement> GetAnnotations(IModel model)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Begin");
			
			// Resolves to the model-wide overload with a null subtype, which applies no filter, so
			// the result is every tagged annotation followed by every untagged one. Begin and
			// Finish are logged under the same name both here and inside that call.
			List<IModelElement> annotList = GetAnnotations(model, null);

			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Finish");
			return annotList;
        }
		
		// Get all annotations within the tag and its child tags, with value annotType
		public static List<IModelElement> GetAnnotations(ITag tag, string annotType)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Begin");
			
			// A null annotType keeps every direct IAnnotation child; otherwise GetSubtype must
			// equal annotType under ordinary case-sensitive string equality.
			List<IModelElement> retVal = (annotType == null) ? tag.Cast<IModelElement>().Where(elem => elem is IAnnotation).ToList() : 
				tag.Cast<IModelElement>().Where(elem => elem is IAnnotation && (elem as IAnnotation).GetSubtype() == annotType).ToList();
			
			List<ITag> tagList = tag.Cast<IModelElement>().Where(elem => elem is ITag).Select(elem => (ITag)elem).ToList();
			if (tagList != null) {
				foreach (ITag modTag in tagList) {
					// Depth-first: this tag's own matches come first, then each child tag's whole
					// subtree in child order, e.g. tag A with annotation a1 and child tag B
					// holding b1 yields [a1, b1].
					retVal.AddRange(GetAnnotations(modTag, annotType));
				}
			}

			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Finish");
			return retVal;
        }
		
		// Get Annotations and Pages of type annotType
		public static void GetAnnotationsAndPagesOfType(ITag tag, string annotType, Hashtable taggedAnnotations, Hashtable untaggedAnnotations)
		{		
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotationsAndPagesOfType", "Begin");

			foreach (IAnnotation annot in ((annotType == null) ? tag.Cast<IModelElement>().Where(elem => elem is IAnnotation).ToList() : 
				tag.Cast<IModelElement>().Where(elem => elem is IAnnotation && (elem as IAnnotation).GetSubtype() == annotType)).ToList()) {
				
				// Create list if not already there

				if (taggedAnnotations.ContainsKey(((IPageElement)annot).GetPageNumber()) == false) {
					// Annotations are grouped by GetPageNumber, and the cast to IPageElement
					// throws if an annotation lacks that interface. Because the same table is
					// shared across the recursion, annotations from different tags on one page
					// land in one list, e.g. pages 3, 3, 5 give {3: [a, b], 5: [c]}. Entries
					// already in the caller's table are extended, not replaced.
					taggedAnnotations[((IPageElement)annot).GetPageNumber()] = new List<IAnnotation>();
				}
				// Add Annotation to the list
				(taggedAnnotations[((IPageElement)annot).GetPageNumber()] as List<IAnnotation>).Add(annot);
			}

			foreach (ITag modTag in ((annotType == null) ? tag.Cast<IModelElement>().Where(elem => elem is ITag).Select(elem => (ITag)elem).ToList() : 
				tag.Cast<IModelElement>().Where(elem => elem is ITag).Select(elem => (ITag)elem).ToList()).ToList()) {

				// The same two tables are passed down; at this level untaggedAnnotations is only
				// carried along and never written.
				GetAnnotationsAndPagesOfType(modTag, annotType, taggedAnnotations, untaggedAnnotations);
			}

			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotationsAndPagesOfType", "Finish");
		}
		
		// Get Annotations and Pages of type annotType
		public static void GetAnnotationsAndPagesOfType(IModel model, string annotType, Hashtable taggedAnnotations, Hashtable untaggedAnnotations)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotationsAndPagesOfType", "Begin");

			// Both tables must be non-null and are filled in place; nothing is returned.
			List<IModelElement> retVal = new List<IModelElement>();
			IDoc doc = model.GetDoc();
			if (doc != null) {
				// First get all Tagged Annotations of type annotype
				ITags tags = doc.GetTags();
				if (tags != null) {
					List<IModelElement> tagGoo = tags.Cast<IModelElement>().Select(tag => tag).ToList();
					foreach (ITag tag1 in tags) {
						// Tagged annotations go into taggedAnnotations through the per-tag
						// overload, with one recursive walk per top-level tag.
						GetAnnotationsAndPagesOfType(tag1, annotType, taggedAnnotations, untaggedAnnotations);
					}
				}

				IUntaggedContent untaggedContent = doc.GetUntaggedContent();
				if (untaggedContent != null) {
					// Get Untagged Annotations
					foreach (IPage page in untaggedContent.GetPages().Cast<IPage>().Select(page => page).ToList()) {

						IAnnotations annots = page.GetAnnotations();
						if (annots == null) continue;
						List<IAnnotation> typedUntaggedList = ((annotType == null) ? annots.Cast<IAnnotation>().Select(mod => mod).ToList() : 
							annots.Cast<IAnnotation>().Where(mod => mod.GetSubtype() == annotType).ToList());
						if (typedUntaggedList.Any()) {
							// Pages with no matching annotations get no key. Assignment replaces
							// any existing entry for that page number, so unlike the tagged table,
							// a later page with the same number overwrites an earlier page's list.
							untaggedAnnotations[page.GetNumber()] = typedUntaggedList;
						}
					}
				}
			}
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotationsAndPagesOfType", "Finish");
		}

		// Get all model elements, tagged and untagged, with value annotType
		public static List<IModelElement> GetAnnotations(IModel model, string annotType = null)
		{
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Begin");

            // Tagged annotations come first, in depth-first tag order, followed by untagged ones
            // page by page.
            List<IModelElement> retVal = new List<IModelElement>();
            List<IModelElement> retValTags = new List<IModelElement>();
			
			IDoc doc = model.GetDoc();
			if (doc != null)
			{
				// Get the annotations of all tagged elements
				ITags tagRoot = doc.GetTags();
				if (tagRoot != null)
				{
					List <IModelElement> tagList = tagRoot.Cast<IModelElement>().Select(tag => tag).ToList();
					foreach (ITag tag in tagRoot) {
						retVal.AddRange(GetAnnotations(tag, annotType));
					}
				}
				
				IUntaggedContent untagged = doc.GetUntaggedContent();
				if (untagged != null)
				{
					
					// Get an untagged Annot of type
					foreach (IPage page in untagged.GetPages().Cast<IPage>().Select(page => page).ToList()) {
						if (page.GetAnnotations() == null) continue;
						// The annotType == null branch of the predicate gives the same no-filter
						// behaviour as the tag overload.
						List <IModelElement> annots = page.GetAnnotations().Cast<IAnnotation>().Where(mod => 
							mod.GetSubtype() == annotType || annotType == null).Select(mod => (IModelElement)mod).ToList();
                        retVal.AddRange(annots);
					}
                }
			}
				
			ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetAnnotations", "Finish");

			return retVal;
        }

		// Get all tagged model elements of the specified type
		public static List<IModelElement> GetElementsOfType(IModel model, ElementType type)
		{
            ActionLogger.GetInstance.Log( "Validation", "ValidationUtilities", "GetElementsOfType", "Begin" );

            List<IModelElement> retVal = new List<IModelElement>();

			IDoc doc = model.GetDoc();
			if (doc != null) 
			{
				// Get all Tagged elements
				ITags tagRoot = doc.GetTags();
				if (tagRoot != null) 
				{
					// Only top-level tags are classified here, by mapping each tag's type name to
					// its standard tag and then to an ElementType; ElementType.None matches every
					// tag.
					retVal = tagRoot.Cast<ITag>().Where(tag => 
						type == ElementType.None || 
						ModelUtil.GetElementType( model.GetStandardTagForTagName(tag.GetTagTypeName(), false) ) == type).Select(tag => (IModelElement)tag).ToList();
						
					// Then get any tagged children
					foreach (ITag child in tagRoot) 
					{
						// The descendants of each top-level tag are added through the
						// three-argument overload, after all matching top-level tags.
						retVal.AddRange(GetElementsOfType(child, type, true));
					}
				}
			}

			ActionLogger.GetInstance.Log( "Validation", "ValidationUtilities", "GetElementsOfType", "Finish" );

			return retVal;
        }

		/// <summary>
		/// Collects the descendants of elem, not elem itself, whose own GetElementType is listed in
		/// types; listing ElementType.None selects every descendant. Unlike the model overload,
		/// this uses each element's GetElementType rather than the standard-tag mapping, so non-tag
		/// children such as annotations can match too.
		/// </summary>
		public static List<IModelElement> GetElementsOfType(ITag elem, ElementType[] types)
		{		
			ActionLogger.GetInstance.Log( "Validation", "ValidationUtilities", "GetElementsOfType", "Begin" );

			List<IModelElement> tagsList = new List<IModelElement>();
			tagsList = elem.Cast<IModelElement>().Where(tag => types.Contains( tag.GetElementType() ) || types.Contains(ElementType.None)).Select(tag => tag).ToList();
			List<ITag> modList = elem.Cast<IModelElement>().Where(tag => tag is ITag).Select(tag => (ITag)tag).ToList();

			if (modList != null)
			{
				foreach (ITag tag in modList)
				{
					// Each child tag's matching descendants are added after all of this tag's
					// direct matches, so a matching child tag appears before its own children.
					tagsList.AddRange( GetElementsOfType(tag, types) );
				}
			}
			
			ActionLogger.GetInstance.Log( "Validation", "ValidationUtilities", "GetElementsOfType", "Finish" );

			return tagsList;
		}
	}
}
