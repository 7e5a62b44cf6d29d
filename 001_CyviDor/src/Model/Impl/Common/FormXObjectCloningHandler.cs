using System;
using System.Collections;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common.Modifier;


namespace CyviDor.Model.Impl.Common
{
    /// <summary>
    /// Tracks content form XObjects per page and per Cos object. It groups them under their
    /// outermost enclosing form, and finds the outermost forms whose group shares a Cos object with
    /// another form XObject. EnsureUnsharedFormXObject then gives such a group its own copies of
    /// the forms.
    /// </summary>
    public class FormXObjectCloningHandler
    {
        private bool initialized;
        private readonly bool cloneIndirectReferences;
        private readonly IInternalModel model;
        private readonly IComparer activePageContentFlatIndexComparer;
        /// <summary>
        /// cosObjToFormXObjs across all pages; a count above one for a Cos object is the sharing
        /// test used in BuildCloneableTopLevelFormXObjToNestedFormsMaps.
        /// </summary>
        private readonly IDictionary cosObjToFormXObjs = new Hashtable(); // Map(cosObj, Map(formXObj, cosObj))
        private readonly IDictionary pageNumToFormXObjs = new Hashtable(); // Map(pageNum, Map(formXObj, cosObj))
        private readonly IDictionary pageNumToTopLevelFormGroups = new Hashtable(); // Map(pageNum, Map(topLevelFormXObj, Map(nestedFormXObj, cosObj)))
        private readonly IDictionary pageNumToCloneableFormGroups = new Hashtable(); // Map(pageNum, Map(topLevelShareableFormXObj, Map(nestedFormXObj, cosObj)))
        /// <summary>
        /// A form leaves this map once it is unshared or found no longer shared, so the count per
        /// Cos object falls as groups are cloned.
        /// </summary>
        private readonly IDictionary cosObjToCloneableFormXObjs = new Hashtable(); // Map(cosObj, Map(formXObj, outermostEnclosingFormXObj))
        private readonly IDictionary formToTopLevelFormXObjs = new Hashtable(); // Map(formXObj, outermostEnclosingFormXObj)

        public FormXObjectCloningHandler(IInternalModel model, bool cloneIndirectReferences)
        {
            this.model = model;
            this.cloneIndirectReferences = cloneIndirectReferences;
            // A comparer by page content flat index, used to sort the forms of a group before they
            // are replaced one by one.
            activePageContentFlatIndexComparer = new PageContentFlatIndexComparer(model.GetModelElementCollections(), new Hashtable(), new Hashtable());
        }

        /// <summary>
        /// Groups every recorded form, flatly, under its original outermost form. An outermost form
        /// also appears in its own group.
        /// </summary>
        private void BuildTopLevelFormXObjToNestedFormsMaps()
        {
            IDictionaryEnumerator pageFormXObjsEntryEnum = pageNumToFormXObjs.GetEnumerator();
            while (pageFormXObjsEntryEnum.MoveNext())
            {
                var pageNum = (int) pageFormXObjsEntryEnum.Key;
                var allEncounteredFormXObjsPageMap = (IDictionary) pageFormXObjsEntryEnum.Value;
                IDictionary pageEntryTopLevelFormXObjGroups = new Hashtable();
                pageNumToTopLevelFormGroups[pageNum] = pageEntryTopLevelFormXObjGroups;
                IDictionaryEnumerator formXObjCosObjEnum = allEncounteredFormXObjsPageMap.GetEnumerator();
                while (formXObjCosObjEnum.MoveNext())
                {
                    var formXObj = (IFormXObject) formXObjCosObjEnum.Key;
                    var cosObj = (OPAQUE_64_BITS) formXObjCosObjEnum.Value;
                    IFormXObject outermostFormXObj =
                        InternalModelUtil.GetOriginalOutermostFormXObject(formXObj, out _);
                    formToTopLevelFormXObjs[formXObj] = outermostFormXObj;

                    // map a potential top level form xobj to its form xobj group (its nested forms are immediate children AND FLAT)
                    var nestedFormXObjGroup = (IDictionary) pageEntryTopLevelFormXObjGroups[outermostFormXObj];
                    if (nestedFormXObjGroup == null)
                    {
                        nestedFormXObjGroup = new Hashtable();
                        pageEntryTopLevelFormXObjGroups[outermostFormXObj] = nestedFormXObjGroup;
                    }

                    nestedFormXObjGroup[formXObj] = cosObj;
                }
            }
        }

        /// <summary>
        /// Marks a top-level group as cloneable when any of its Cos objects is used by more than
        /// one form XObject. Each form of such a group is then indexed by Cos object back to its
        /// top-level form.
        /// </summary>
        private void BuildCloneableTopLevelFormXObjToNestedFormsMaps()
        {
            IDictionaryEnumerator pageTopXObjsEntryEnum = pageNumToTopLevelFormGroups.GetEnumerator();
            while (pageTopXObjsEntryEnum.MoveNext())
            {
                var pageNum = (int)pageTopXObjsEntryEnum.Key;
                var pageEntryTopLevelFormXObjGroups = (IDictionary) pageTopXObjsEntryEnum.Value;
                IDictionaryEnumerator pageTopLevelFormXObjGroupEnum = pageEntryTopLevelFormXObjGroups.GetEnumerator();
                while (pageTopLevelFormXObjGroupEnum.MoveNext())
                {
                    var topLevelFormXObj = (IFormXObject) pageTopLevelFormXObjGroupEnum.Key;
                    var nestedFormXObjGroup = (IDictionary) pageTopLevelFormXObjGroupEnum.Value;

                    // if there is an active paintable content form xobject in this hierarchy with a cos object
                    // that has another potential top level form xobj that maps to that active paintable content
                    // form xobject, then it is potentially shareable. For example, a XForm hierarchy on a page
                    // that is possibly repeated is seen in many authoring tools. If modification of the shared
                    // form hierarchy isn't desired, then a fresh flat copy of nested forms must be build and
                    // explicitly shared by this outermost form of this group.
                    bool softCloneableFormXObjFound = false;
                    foreach (OPAQUE_64_BITS cosObj in nestedFormXObjGroup.Values)
                    {
                        var cosObjPageFormXObjMap = (IDictionary) cosObjToFormXObjs[cosObj];

                        // possible form share since multiple form xobjects have the cosObj child and
                        // two different top level forms found that don't include eachother as nested.
                        if (cosObjPageFormXObjMap.Count > 1)
                        {
                            softCloneableFormXObjFound = true;
                            break;
                        }
                    }

                    if (softCloneableFormXObjFound)
                    {
                        // create top level soft cloneable form groups that have the clonale references still stored in
                        // cosObjToCloneableFormXObjs map, but along with non cloneable ones that contain the same set of
                        // reference cos objects
                        IDictionary softCloneableFormXObjs = (IDictionary) pageNumToCloneableFormGroups[pageNum];
                        if (softCloneableFormXObjs == null)
                        {
                            softCloneableFormXObjs = new Hashtable();
                            pageNumToCloneableFormGroups[pageNum] = softCloneableFormXObjs;
                        }

                        softCloneableFormXObjs[topLevelFormXObj] = nestedFormXObjGroup;

                        // the cos objects in this potential soft cloneable group will not necessarily be only soft
                        // clonable. The cos objs can be shared between top level xobject groups.
                        IDictionaryEnumerator formXObjCosEntries = nestedFormXObjGroup.GetEnumerator();
                        while (formXObjCosEntries.MoveNext())
                        {
                            var formXObj = (IFormXObject) formXObjCosEntries.Key;
                            var cosObj = (OPAQUE_64_BITS) formXObjCosEntries.Value;
                            var cosObjAllCloneableFormXObjs = (IDictionary) cosObjToCloneableFormXObjs[cosObj];
                            if (cosObjAllCloneableFormXObjs == null)
                            {
                                cosObjAllCloneableFormXObjs = new Hashtable();
                                cosObjToCloneableFormXObjs[cosObj] = cosObjAllCloneableFormXObjs;
                            }

                            cosObjAllCloneableFormXObjs[formXObj] = topLevelFormXObj;
                        }
                    }
                }
            }
        }

        public bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Maps are built once, from the forms added before the first call; forms added after Init
        /// are not grouped.
        /// </summary>
        public void Init()
        {
            if (!initialized)
            {
                initialized = true;
                if (pageNumToFormXObjs.Count > 0)
                {
                    BuildTopLevelFormXObjToNestedFormsMaps();
                    BuildCloneableTopLevelFormXObjToNestedFormsMaps();
                }
            }
        }

        /// <summary>
        /// Must be called before Init. A form re-added with the same Cos object only overwrites its
        /// own entry.
        /// </summary>
        public void AddContentFormXObject(OPAQUE_64_BITS cosObj, IFormXObject formXObj)
        {
            int pageNum = formXObj.GetPageNumber();
            var cosObjFormXObjs = (IDictionary) cosObjToFormXObjs[cosObj];
            if (cosObjFormXObjs == null)
            {
                cosObjFormXObjs = new Hashtable();
                cosObjToFormXObjs[cosObj] = cosObjFormXObjs;
            }

            cosObjFormXObjs[formXObj] = cosObj;

            var pageNumFormXObjs = (IDictionary) pageNumToFormXObjs[pageNum];
            if (pageNumFormXObjs == null)
            {
                pageNumFormXObjs = new Hashtable();
                pageNumToFormXObjs[pageNum] = pageNumFormXObjs;
            }

            pageNumFormXObjs[formXObj] = cosObj;
        }

        /// <summary>
        /// This method returns an ICollection of all form XObjects grouped under the given top level form XObject
        /// if its page has any top level form XObjects, otherwise null.
        /// </summary>
        public ICollection GetFormXObjectGroup(IFormXObject topLevelFormXObj)
        {
            IDictionary topLevelFormXObjsMap =
                (IDictionary) pageNumToTopLevelFormGroups[topLevelFormXObj.GetPageNumber()];
            if (topLevelFormXObjsMap != null)
            {
                var groupEntry = (IDictionary) topLevelFormXObjsMap[topLevelFormXObj];
                // Throws if the page has groups but the given form is not a top-level form on it,
                // since groupEntry is then null.
                return groupEntry.Keys;
            }

            return null;
        }

        /// <summary>
        /// This method returns an ICollection containing all top level form XObjects on the given page
        /// if there are any, otherwise null.
        /// </summary>
        public ICollection GetTopLevelFormXObjects(int pageNum)
        {
            IDictionary topLevelFormXObjsMap = (IDictionary) pageNumToTopLevelFormGroups[pageNum];
            if (topLevelFormXObjsMap != null)
            {
                return topLevelFormXObjsMap.Keys;
            }

            return null;
        }

        public bool IsCloneIndirectReferences()
        {
            return cloneIndirectReferences;
        }

        public bool HasContentFormXObjects()
        {
            return pageNumToFormXObjs.Count > 0;
        }

        public bool HasContentFormXObjects(int pageNum)
        {
            return pageNumToFormXObjs.Contains(pageNum);
        }

        public bool HasSharedFormXObjects()
        {
            return pageNumToCloneableFormGroups.Count > 0;
        }

        public bool HasSharedFormXObjects(int pageNum)
        {
            return pageNumToCloneableFormGroups.Contains(pageNum);
        }

        /// <summary>
        /// This method returns true if the search of parent content ancestors reaches the top level form xobject
        /// that has been found to be potentially shareable and it exists within the cosObjToCloneableFormXObjs.
        /// If the top level form xObj isn't found then either the given element is a page content element or
        /// it is a form that was already determined to not be cloneable.
        /// </summary>
        /// <param name="element">the element to determine the form sharability of</param>
        /// <returns>true if the element is within a shared form</returns>
        public bool IsInSharedFormXObject(IPageContentElement element)
        {
            if (HasSharedFormXObjects(element.GetPageNumber()))
            {
                IFormXObject topLevelFormXObj =
                    InternalModelUtil.GetOriginalOutermostFormXObject(element, out _);
                if (topLevelFormXObj != null)
                {
                    return IsShared(topLevelFormXObj);
                }
            }

            return false;
        }

        public bool IsShared(IFormXObject topLevelFormXObj)
        {
            IDictionary sharedFormsMap = (IDictionary) pageNumToCloneableFormGroups[topLevelFormXObj.GetPageNumber()];
            if (sharedFormsMap != null)
            {
                return sharedFormsMap.Contains(topLevelFormXObj);
            }

            return false;
        }

        /// <summary>
        /// Gives the group of a shared top-level form its own copy of each form, then updates the
        /// maps. Returns false and changes nothing when the form is not shared. The caller's locker
        /// must still have the whole shared hierarchy acquired.
        /// </summary>
        public bool EnsureUnsharedFormXObject(
            IFormXObject topLevelFormXObj,
            BaseModelPageContentLocker pdPageLocker)
        {
            if (IsShared(topLevelFormXObj))
            {
                IDictionary sharedFormsMap = (IDictionary) pageNumToCloneableFormGroups[topLevelFormXObj.GetPageNumber()];
                var sharedFormGroup = (IDictionary) sharedFormsMap[topLevelFormXObj];
                // With indirect references cloned, copying the top-level form copies the nested
                // streams too. So only the top-level form is replaced, and all nested forms are
                // dropped from the cloneable map.
                if (cloneIndirectReferences)
                {
                    // unshare all potential unshared forms in the entire group since cloneIndirectReferences is enabled
                    // with this form being shared and doing so will ensure that sharing won't occur and won't lead to
                    // maintenance errors with structure tags sharing form xobjects without a proper ACSeq.
                    UnshareFormXObject(
                        topLevelFormXObj,
                        pdPageLocker);
                    
                    // the form xobj group can contain cos objects that are not only used by this group. This happens
                    // when streams from two different form xobjects are running in parallel. Since both form xObjects
                    // are creating a clone of the streams, the other top level form hierarchies don't need to know about it.
                    foreach (IFormXObject nestedFormXObj in sharedFormGroup.Keys)
                    {
                        var cosObj = (OPAQUE_64_BITS) sharedFormGroup[nestedFormXObj];
                        var cosObjAllCloneableFormXObjs =
                            (IDictionary) cosObjToCloneableFormXObjs[cosObj];
                        cosObjAllCloneableFormXObjs.Remove(nestedFormXObj);
                    }
                }
                else
                {
                    // Since these elements are nested as imediate children and not a deep path, the order needs to be
                    // sorted so that the last nested child is found first to avoid problems with nested children.
                    // Find and unshare all nested forms from last on the page to first, and within each of those form's hierarchies
                    // (nested form xobjects might not be immediate sibling children), unshare them from last to first as well.
                    ICollection orderedPageFormXObjs;
                    // Forms are replaced in the comparer's order. Each replacement inserts and
                    // removes at a fixed index, so the order matters when several forms share one
                    // parent content.
                    if (sharedFormGroup.Count > 1)
                    {
                        var sortableFormXObjs = new ArrayList(sharedFormGroup.Keys);
                        sortableFormXObjs.Sort(activePageContentFlatIndexComparer);
                        orderedPageFormXObjs = sortableFormXObjs;
                    }
                    else
                    {
                        orderedPageFormXObjs = sharedFormGroup.Keys;
                    }

                    foreach (IFormXObject formXObj in orderedPageFormXObjs)
                    {
                        var cosObj = (OPAQUE_64_BITS)sharedFormGroup[formXObj];
                        var cosObjAllCloneableFormXObjs = (IDictionary) cosObjToCloneableFormXObjs[cosObj];
                        // A form whose Cos object is no longer listed for any other group already
                        // uses an unshared stream and is not copied.
                        if (cosObjAllCloneableFormXObjs.Count > 1)
                        {
                            UnshareFormXObject(formXObj, pdPageLocker);
                        }

                        cosObjAllCloneableFormXObjs.Remove(formXObj);
                    }
                }

                // remove the ungrouped unshared form xobjs
                UpdateCloneableFormXObjMaps(topLevelFormXObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the parent PDE content that holds the form. For a page parent, the form is read
        /// again from the page content at its stored index.
        /// </summary>
        private void UnshareFormXObject(IFormXObject formXObj, BaseModelPageContentLocker pdPageLocker)
        {
            // get the acrobat parent pde element to get at the pde form and the element will stay acquired if a
            // form is encountered so that the acrobat parent content elements can be found and everything linked up.
            ModelElementInfo modelElementInfo = model.GetModelElementInfo(formXObj.GetID());
            IModelElement acrobatParent = model.GetModelElementById(modelElementInfo.GetAcrobatParentID());

            // here the parent pde form is got from the old pd locker that still has all nodes in the shared hierarchy
            // acquired (but with this shared element may have a split pde content, so it can't be committed back)
            IntPtr acrobatParentPDE = InternalModelUtil.NULL;
            IntPtr pdeForm = pdPageLocker.GetAcrobatPdeElement(formXObj, ref acrobatParentPDE);

            IntPtr parentPDEContent;
            if (acrobatParent.GetElementType() == ElementType.Page)
            {
                parentPDEContent = pdPageLocker.PagePdeContent;
                pdeForm = PDELayer.PDEContentGetElem(parentPDEContent, modelElementInfo.GetIndexWithinAcrobatParent());
            }
            else if (acrobatParent.GetElementType() == ElementType.MarkedContainer ||
                     (acrobatParent.GetElementType() == ElementType.Artifact &&
                      ((IArtifact) acrobatParent).IsActualArtifact()))
            {
                parentPDEContent = PDELayer.PDEContainerGetContent(acrobatParentPDE);
            }
            else
            {
                parentPDEContent =
                    pdPageLocker.GetAcquiredPdeFormContent((IFormXObject) acrobatParent).formPdeContent;
            }

            DoUnshareFormXObject(
                parentPDEContent,
                pdeForm,
                modelElementInfo.GetIndexWithinAcrobatParent());
        }

        /// <summary>
        /// Copies the form's Cos dictionary, builds a PDE form from it with the same resources,
        /// matrix, graphic state and clip, and swaps it into the parent content at the same index.
        /// </summary>
        private void DoUnshareFormXObject(IntPtr pdeParentContent, IntPtr pdeForm, int indexWithinParentContent)
        {
            var cosObj = CosLayer.CosNewNull();
            PDELayer.PDEFormGetCosObj(pdeForm, ref cosObj);
            var doc = CosLayer.CosObjGetDoc(cosObj);
            var formResources = CosLayer.CosDictGet(
                cosObj,
                ASLayer.ASAtomFromString("Resources"));
            // Value 1 copies indirectly referenced objects as well, so nested streams are
            // duplicated; with 0 they stay shared.
            var newCosObj = CosLayer.CosObjCopy(cosObj, doc, cloneIndirectReferences ? (ushort)1 : (ushort)0);
            var formMatrix = default(ASDoubleMatrix);
            PDELayer.PDEElementGetMatrixEx(pdeForm, ref formMatrix);
            IntPtr clonedPDEForm =
                PDELayer.PDEFormCreateFromCosObjEx(ref newCosObj, ref formResources, ref formMatrix);
            var gstate = default(PDEGraphicState);
            if (PDELayer.PDEElementHasGState(pdeForm, ref gstate, InternalModelUtil.PDEGraphicStateSize) == 1)
            {
                PDELayer.PDEElementSetGState(clonedPDEForm, ref gstate, InternalModelUtil.PDEGraphicStateSize);
            }

            var pdeClip = PDELayer.PDEElementGetClip(pdeForm);
            if (pdeClip != InternalModelUtil.NULL)
            {
                PDELayer.PDEElementSetClip(clonedPDEForm, pdeClip);
            }

            // The clone is added at the index first, which pushes the original to index + 1.
            // RemoveElem at the same index would then remove the clone, not the original.
            PDELayer.PDEContentAddElem(
                pdeParentContent,
                indexWithinParentContent,
                clonedPDEForm);
            PDELayer.PDEContentRemoveElem(pdeParentContent, indexWithinParentContent);
            // The parent content keeps its own reference, so this handle is released.
            PDELayer.PDERelease(clonedPDEForm);
        }

        /// <summary>
        /// Removes the cloned group, then re-checks every other top-level group that used one of
        /// its Cos objects. A group whose Cos objects are now each used by only one form is dropped
        /// as unshared. The page entry is removed when its last group goes.
        /// </summary>
        private void UpdateCloneableFormXObjMaps(IFormXObject newlyClonedTopLevelFormXObj)
        {
            IDictionary sharedFormsMap =
                (IDictionary) pageNumToCloneableFormGroups[newlyClonedTopLevelFormXObj.GetPageNumber()];
            var sharedFormGroup = (IDictionary) sharedFormsMap[newlyClonedTopLevelFormXObj];

            // remove the new one, but also remove all top level form xobj maps that are now completely unshared
            sharedFormsMap.Remove(newlyClonedTopLevelFormXObj);
            if (sharedFormsMap.Count == 0)
            {
                pageNumToCloneableFormGroups.Remove(newlyClonedTopLevelFormXObj.GetPageNumber());
            }

            // construct a complete set of all top level form xobjects that have cloned children, since only these may be affected.
            IDictionary topLevelFormXObjsToCheckStillUnshared = new Hashtable();
            foreach (OPAQUE_64_BITS cosObj in sharedFormGroup.Values)
            {
                var cosObjAllCloneableFormXObjs =
                    (IDictionary) cosObjToCloneableFormXObjs[cosObj];
                // since this node has been unshared, the cos object to be checked will only contain shareable one for other not yet unshared top level forms
                if (cosObjAllCloneableFormXObjs.Count > 0)
                {
                    foreach (IFormXObject formXObj in cosObjAllCloneableFormXObjs.Values)
                    {
                        topLevelFormXObjsToCheckStillUnshared[formXObj] = formXObj;
                    }
                }
            }

            // Throws if a top-level form listed here was already removed from
            // pageNumToCloneableFormGroups, since sharedFormsMap or its group is then null.
            foreach (IFormXObject topLevelFormXObj in topLevelFormXObjsToCheckStillUnshared.Keys)
            {
                sharedFormsMap =
                    (IDictionary) pageNumToCloneableFormGroups[topLevelFormXObj.GetPageNumber()];
                IDictionary topLevelFormXObjeGroup = (IDictionary) sharedFormsMap[topLevelFormXObj];
                IDictionaryEnumerator nestedFormXObjEntries = topLevelFormXObjeGroup.GetEnumerator();
                bool isSoftCloneableFormXObjFound = false;
                foreach (OPAQUE_64_BITS cosObj in topLevelFormXObjeGroup.Values)
                {
                    var cosObjAllCloneableFormXObjs =
                        (IDictionary) cosObjToCloneableFormXObjs[cosObj];

                    // possible form share since multiple top level form xobjects have the cosObj child
                    if (cosObjAllCloneableFormXObjs.Count > 1)
                    {
                        isSoftCloneableFormXObjFound = true;
                        break;
                    }
                }

                // remove the now unshared entry
                if (!isSoftCloneableFormXObjFound)
                {
                    sharedFormsMap.Remove(topLevelFormXObj);
                    if (sharedFormsMap.Count == 0)
                    {
                        pageNumToCloneableFormGroups.Remove(topLevelFormXObj.GetPageNumber());
                    }

                    // update the bidirectional map
                    nestedFormXObjEntries = topLevelFormXObjeGroup.GetEnumerator();
                    while (nestedFormXObjEntries.MoveNext())
                    {
                        var formXObj = (IFormXObject) nestedFormXObjEntries.Key;
                        var cosObj = (OPAQUE_64_BITS) nestedFormXObjEntries.Value;
                        var cosObjAllCloneableFormXObjs =
                            (IDictionary) cosObjToCloneableFormXObjs[cosObj];
                        cosObjAllCloneableFormXObjs.Remove(formXObj);
                    }
                }
            }
        }
    }
}
