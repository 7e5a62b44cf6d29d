/*
 * Runs the page-level integrity pass over a PDF document. Each page's Cos dictionary is checked,
 * the page is given a StructParents number that maps to an array in the parent tree, and its
 * content elements and annotations are validated before the edited content is written back.
 * Invalid annotations are dropped and direct ones are replaced by indirect copies. Parent tree
 * numbering lives in shared fields: _parentTree, _lastEntryInParentTree and _StructParentsEntries.
 * Results are recorded in hashtables keyed by Cos objects. Separate helpers strip transparency
 * from resource dictionaries and remove MCIDs from form XObjects shared across pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Callbacks;
using System.Runtime.InteropServices.ComTypes;
using CyviDor.Acrobat.Sdk;
using CyviDor.Model.Impl.Common;
using CyviDor.Model;
using LoggerLibrary;

namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
        /// <summary>
        /// Walks the page tree from the catalog's Pages entry with a counter starting at zero. If
        /// that walk set _bNeedsSave, the document is saved and reopened, and every handle derived
        /// from it is refreshed.
        /// </summary>
        private void RemoveCorruptPages()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveCorruptPages", "Begin");
            OPAQUE_64_BITS cosPages = CosLayer.CosDictGet(_cosCatalog, Pages);
            int pageNum = 0;
            ValidatePages(cosPages, ref pageNum);

            if (_bNeedsSave)
            {
                // The file path is taken from the current document before saving, because _pdDoc
                // is replaced below and the reopen needs that path.
                IntPtr pdFile = PDLayer.PDDocGetFile(_pdDoc);
                IntPtr path = ASLayer.ASFileAcquirePathName(pdFile);
                SaveAndReInitialize(false);
                _pdDoc = PDLayer.PDDocOpen(path, 1);
                // The Cos document and catalog must be re-derived from the reopened document; the
                // earlier handles belong to the document that existed before the save.
                _cosDoc = PDLayer.PDDocGetCosDoc(_pdDoc);
                _cosCatalog = CosLayer.CosDocGetRoot(_cosDoc);
                // Clearing the flag means a later call only saves again if validation sets it
                // anew. The page count is reread because pages may have been removed.
                _bNeedsSave = false;
                NumberOfPages = PDLayer.PDDocGetNumPages(_pdDoc);
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveCorruptPages", "Finish");
        } // End RemoveCorruptPages()

        /// <summary>
        /// Visits pages by zero-based index, acquiring and releasing each one around its
        /// validation; log messages show the one-based number.
        /// </summary>
        private void ValidatePages()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePages", "Begin");

            int pCount = PDLayer.PDDocGetNumPages(_pdDoc);

            for (int i = 0; i < pCount; i++)
            {
                ELog("Acquiring page " + i.ToString());
                IntPtr page = PDLayer.PDDocAcquirePage(_pdDoc, i);

                ELog("Getting cos object for page " + i.ToString());

                OPAQUE_64_BITS cosPage = PDLayer.PDPageGetCosObj(page);

                // A page whose Cos object is not a dictionary cannot be repaired here. The page is
                // released before throwing so the acquire is balanced, and the exception ends the
                // whole pass, not just this page.
                if ((int)CosLayer.CosObjGetType(cosPage) != (int)eCosType.CosDict)
                {
                    PDLayer.PDPageRelease(page);

                    Log(string.Format("Page {0} is corrupt beyond repair, unable to remove entry. Bailing out", i + 1), "Exception", "High");
                    ELog(string.Format("Page {0} is corrupt beyond repair, unable to remove entry. Bailing out", i + 1));
                    throw new Exception("Invalid page.");
                }

                ELog("Validating page " + i.ToString());
                // The finally block releases the page whether ValidatePage returns or throws; the
                // catch only rethrows, so the exception reaches the caller unchanged.
                try
                {
                    ValidatePage(page, i, cosPage);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    PDLayer.PDPageRelease(page);
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePages", "Finish");
        } // End ValidatePages()

        /// <summary>
        /// Removes transparency from a resource dictionary: soft masks, constant alpha and blend
        /// modes in graphics states, and transparency groups on form XObjects. It recurses into
        /// each form's own Resources, so nested forms are handled too; a resources dictionary
        /// already visited is skipped, so a form that refers back to itself ends the walk.
        /// </summary>
        private static void RemoveSoftMasksFromResources(OPAQUE_64_BITS resources)
        {
            // Each top-level call starts with an empty visited set, so separate resource
            // dictionaries are walked independently.
            RemoveSoftMasksFromResources(resources, new HashSet<OPAQUE_64_BITS>());
        }

        private static void RemoveSoftMasksFromResources(OPAQUE_64_BITS resources, HashSet<OPAQUE_64_BITS> visited)
        {
            // HashSet.Add returns false for an object already in the set; returning then stops
            // cycles, such as a form whose Resources lead back to a dictionary already being
            // processed.
            if (!visited.Add(resources))
                return;
            OPAQUE_64_BITS extGState = CosLayer.CosDictGet(resources, ASLayer.ASAtomFromString("ExtGState"));
            if ((int)CosLayer.CosObjGetType(extGState) == (int)eCosType.CosDict)
            {
                // Only graphics-state entries that are dictionaries are edited; any other entry is
                // skipped. The callback returns 1 for every entry, so enumeration continues to the
                // end.
                CosLayer.CosObjEnum(extGState, (key, value, clientData) =>
                {
                    if ((int)CosLayer.CosObjGetType(value) == (int)eCosType.CosDict)
                    {
                        CosLayer.CosDictRemove(value, ASLayer.ASAtomFromString("SMask"));
                        CosLayer.CosDictRemove(value, ASLayer.ASAtomFromString("ca"));
                        CosLayer.CosDictRemove(value, ASLayer.ASAtomFromString("CA"));
                        CosLayer.CosDictRemove(value, ASLayer.ASAtomFromString("BM"));
                    }
                    return 1; // SUCCESS
                }, IntPtr.Zero);
            }

            OPAQUE_64_BITS xObject = CosLayer.CosDictGet(resources, ASLayer.ASAtomFromString("XObject"));
            if ((int)CosLayer.CosObjGetType(xObject) == (int)eCosType.CosDict)
            {
                // Only XObjects whose Subtype is the name Form are touched; images and entries
                // without a Subtype fall through. The null check keeps CosNameValue from being
                // applied to an absent Subtype.
                CosLayer.CosObjEnum(xObject, (key, value, clientData) =>
                {
                    OPAQUE_64_BITS objSubtype = CosLayer.CosDictGet(value, ASLayer.ASAtomFromString("Subtype"));
                    if (((int)CosLayer.CosObjGetType(objSubtype) != (int)eCosType.CosNull) && (CosLayer.CosNameValue(objSubtype) == ASLayer.ASAtomFromString("Form")))
                    {
                        OPAQUE_64_BITS formGroup = CosLayer.CosDictGet(value, ASLayer.ASAtomFromString("Group"));
                        if ((int)CosLayer.CosObjGetType(formGroup) == (int)eCosType.CosDict)
                        {
                            OPAQUE_64_BITS groupBlend = CosLayer.CosDictGet(formGroup, ASLayer.ASAtomFromString("S"));
                            // The Group entry is removed only when its S value is Transparency, so
                            // any other group type on the form is kept.
                            if (((int)CosLayer.CosObjGetType(groupBlend) != (int)eCosType.CosNull) && (CosLayer.CosNameValue(groupBlend) == ASLayer.ASAtomFromString("Transparency")))
                            {
                                CosLayer.CosDictRemove(value, ASLayer.ASAtomFromString("Group"));
                            }
                        }
                        OPAQUE_64_BITS formResources = CosLayer.CosDictGet(value, ASLayer.ASAtomFromString("Resources"));
                        if ((int)CosLayer.CosObjGetType(formResources) == (int)eCosType.CosDict)
                            RemoveSoftMasksFromResources(formResources, visited);
                    }
                    return 1; // SUCCESS
                }, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Does nothing unless form XObject tagging is supported. The work unit is one page of the
        /// tracker's shared form heads at a time.
        /// </summary>
        private void RemoveMCIDsFromSharedFormXObjects()
        {
            if (!this.supportFormXObjectTagging)
                return;

            Dictionary<int, Dictionary<FormXObjectHead, bool>> pageNumToFormHeadsDic
                = this.formXObjectTracker.GetSharedFormXObjectHeads();
            if (pageNumToFormHeadsDic.Count > 0)
            {
                bool containerHasMCID = false;
                foreach (var pageIndexToFormPair in pageNumToFormHeadsDic)
                {
                    // The flag passed to Acquire is the value computed for the previous page
                    // (false for the first page). It is then reset for the current page.
                    this.taggedPdeContainerRetriever.Acquire(pageIndexToFormPair.Key, containerHasMCID);
                    containerHasMCID = false;
                    foreach (var formPair in pageIndexToFormPair.Value)
                    {
                        // Only heads with StructParents somewhere in their chain are processed.
                        // Clearing the chain afterwards stops the same head from being handled
                        // again on a later page.
                        if (formPair.Key.HasStructParentsInChain())
                        {
                            containerHasMCID = true;
                            var pdeFormShared = this.taggedPdeContainerRetriever
                                .GetPdeForm(pageIndexToFormPair.Key, formPair.Key.headInstance.formCos);
                            RemoveMCIDsFromFormXObject(pdeFormShared, this.taggedPdeContainerRetriever.PageCosObj, true);
                            formPair.Key.ClearStructParentsInChain();
                        }
                    }
                }
                // After the loop, Release receives the flag computed for the last page processed.
                this.taggedPdeContainerRetriever.Release(containerHasMCID);
            }
        }

        /// <summary>
        /// Accepts either a page or a form XObject dictionary, since both keep fonts under
        /// Resources; it logs under the name ValidateFontsInPage.
        /// </summary>
        private void ValidateFontsInResourcesDictionary(OPAQUE_64_BITS cosPageOrFormXObj)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateFontsInPage", "Begin");

            OPAQUE_64_BITS cosResDictionary = CosLayer.CosDictGet(cosPageOrFormXObj, ASLayer.ASAtomFromString("Resources"));
            // When there is no Resources dictionary there are no fonts to check, so the method
            // logs Finish and returns early.
            if (CosLayer.CosObjGetType(cosResDictionary) != (int)eCosType.CosDict)
            {
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateFontsInPage", "Finish");
                return;
            }

            OPAQUE_64_BITS fontsDictionary = CosLayer.CosDictGet(cosResDictionary, ASLayer.ASAtomFromString("Font"));

            IntPtr arg0Data = NULL;
            CosObjEnumProc cosObjEnumProcHandler = new CosObjEnumProc(CosObjFontEnumProcCallback);
            // Each font entry is handed to CosObjFontEnumProcCallback. The Font entry is not
            // type-checked first, and any exception from the enumeration is discarded, so the
            // method still logs Finish.
            try
            {
                CosLayer.CosObjEnumFunction(fontsDictionary, cosObjEnumProcHandler, arg0Data);
            }
            catch
            {
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateFontsInPage", "Finish");
        }

        /// <summary>
        /// Handles one acquired page. Its StructParents is ensured first, then content is
        /// validated, then annotations, and finally the edited content is written back and
        /// released.
        /// </summary>
        private void ValidatePage(IntPtr page, int pageNum, OPAQUE_64_BITS cosPage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePage", "Begin");

            // Any earlier record for this page is replaced by a fresh map keyed by the page
            // itself. It holds the page's own content, with an empty dictionary from integer keys
            // to Cos objects.
            this._pagesAndIdsHashtable[cosPage] = new Dictionary<OPAQUE_64_BITS, Dictionary<int, OPAQUE_64_BITS>>();
            this._pagesAndIdsHashtable[cosPage][cosPage] = new Dictionary<int, OPAQUE_64_BITS>();

            ELog("Ensuring Page Struct Parents");
            OPAQUE_64_BITS numTreeEntry = EnsurePageStructParents(cosPage, pageNum);
            ELog("Ensured, Getting page number from Cos object");

            ELog("Acquiring content");
            IntPtr pageContent = PDLayer.PDPageAcquirePDEContent(page, _pluginExtension);
            // A zero pointer means the content could not be acquired. That is reported as a
            // ParentTreeException carrying the one-based page number, so the page is not validated
            // further.
            if (pageContent == IntPtr.Zero)
            {
                var n = pageNum + 1;
                Log("Exception acquiring content for page number " + n.ToString(), "Debug", "Critical");
                throw new ParentTreeException("Exception acquiring content for page number " + n.ToString());
            }

            ELog("Validating content");
            // At page level the page itself is passed as the containing stream, with no form head
            // or instance and both MCID flags false; nested forms supply these when recursing.
            ValidateContent(cosPage, pageNum, cosPage, pageContent, numTreeEntry, null, null, false, false);

            ELog("Validating annotations");
            ValidatePageAnnotations(page, pageNum, cosPage);

            ELog("Setting page content");
            // Setting the content writes the edits made to the content elements back to the page.
            // It must come before the release, or those edits are discarded with the content
            // object.
            PDLayer.PDPageSetPDEContent(page, _pluginExtension);

            ELog("Releasing content");
            PDLayer.PDPageReleasePDEContent(page, _pluginExtension);

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePage", "Finish");
        }

        /// <summary>
        /// A missing Annots entry is left alone. A non-array or an empty array is removed from the
        /// page. Otherwise each annotation is checked, and corrupt ones are deleted from the array.
        /// </summary>
        private void ValidatePageAnnotations(IntPtr pdPage, int pageNum, OPAQUE_64_BITS cosPage)
        {
            //Check for valid Annots, remove if not valid
            OPAQUE_64_BITS annots = CosLayer.CosDictGet(cosPage, Annots);
            int objType = CosLayer.CosObjGetType(annots);
            if (objType == (int)eCosType.CosNull)
                return; //Nothing to validate

            if (objType != (int)eCosType.CosArray)
            {
                Log(string.Format("Removed Annots entry from page {0}", pageNum + 1), "Debug", "Low");
                CosLayer.CosDictRemove(cosPage, Annots);
                return;
            }

            if (CosLayer.CosArrayLength(annots) == 0)
            {
                //Empty Annots array, remove Annots entry here
                CosLayer.CosDictRemove(cosPage, Annots);
                return;
            }

            int numAnnots = PDLayer.PDPageGetNumAnnots(pdPage);
            // Walks from the last index down so that removing entry i does not shift entries not
            // yet visited. For example, with three annotations, removing index 1 leaves index 0
            // where it was.
            for (int i = numAnnots - 1; i >= 0; i--)
            {
                OPAQUE_64_BITS annot = PDLayer.PDPageGetAnnot(pdPage, i);

                if (PDLayer.PDAnnotIsValid(annot) == 1)
                {
                    // A valid annotation stored directly in the array is copied into a new
                    // indirect dictionary. That copy takes the same array slot and the direct
                    // original is destroyed. If cloning yields a null object, the annotation is
                    // removed as corrupt.
                    if (CosLayer.CosObjIsIndirect(annot) == 0)
                    {
                        OPAQUE_64_BITS clone = CloneDirectCosDictAsIndirect(annot);
                        if ((int)CosLayer.CosObjGetType(clone) != (int)eCosType.CosNull)
                        {
                            Log(string.Format("Replace direct annotation {0} from page {1}", i + 1, pageNum + 1), "Debug", "High");
                            CosLayer.CosArrayPut(annots, i, clone);
                            CosLayer.CosObjDestroy(annot);
                            annot = clone;
                        }
                        else
                        {
                            Log(string.Format("Removed annotation {0} from page {1}. Annotation is corrupt.", i + 1, pageNum + 1), "Debug", "High");
                            CosLayer.CosArrayRemoveNth(annots, i);
                            continue;
                        }
                    }
                    // Each annotation that is kept is recorded with no parent yet (CosNull) and
                    // with its zero-based page number.
                    _annotationsAndParentsHashtable[annot] = CosNull;
                    _annotationsAndPageNumsHashtable[annot] = pageNum;
                }
                else
                {
                    Log(string.Format("Removed annotation {0} from page {1}. Annotation is corrupt.", i + 1, pageNum + 1), "Debug", "High");
                    CosLayer.CosArrayRemoveNth(annots, i);
                }
            }
        }
        /// <summary>
        /// Enumeration callback for CloneDirectCosDictAsIndirect; it stores each key and value in
        /// cosDicEntries and returns 1 so every entry is visited.
        /// </summary>
        private UInt16 CosDictEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            cosDicEntries[keyObj] = value;
            return 1;
        }
        /// <summary>
        /// Builds a new indirect dictionary in _cosDoc with the same keys. Entries are collected
        /// first through the shared cosDicEntries field and then copied, so only one call may run
        /// at a time.
        /// </summary>
        private OPAQUE_64_BITS CloneDirectCosDictAsIndirect(OPAQUE_64_BITS cosDict)
        {
            cosDicEntries = new Dictionary<OPAQUE_64_BITS, OPAQUE_64_BITS>();
            OPAQUE_64_BITS newDS = CosLayer.CosNewDict(_cosDoc, 1, 1);
            try
            {
                CosObjEnumProc callback = new CosObjEnumProc(CosDictEnumProcCallback);
                CosLayer.CosObjEnumFunction(cosDict, callback, IntPtr.Zero);

                foreach (KeyValuePair<OPAQUE_64_BITS, OPAQUE_64_BITS> item in cosDicEntries)
                {
                    // Direct values are deep-copied into _cosDoc so the new dictionary does not
                    // share them with the original. Indirect values are references and are put in
                    // as they are.
                    if (CosLayer.CosObjIsIndirect(item.Value) == 0)
                    {
                        OPAQUE_64_BITS cosObj = CosLayer.CosObjCopy(item.Value, _cosDoc, 0);
                        CosLayer.CosDictPutKey(newDS, item.Key, cosObj);
                    }
                    else
                    {
                        CosLayer.CosDictPutKey(newDS, item.Key, item.Value);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while copying returns a null object, which ValidatePageAnnotations
                // treats as a corrupt annotation. The finally block clears cosDicEntries either
                // way.
                newDS = CosLayer.CosNewNull();
            }
            finally
            {
                cosDicEntries = null;
            }
            return newDS;
        } // End CloneDirectCosDictAsIndirect
        /// <summary>
        /// Returns the parent tree array for this page's marked content, creating or reassigning
        /// the page's StructParents number as needed. Every new number is _lastEntryInParentTree +
        /// 1, and the counter and the tree's next key advance with it.
        /// </summary>
        private OPAQUE_64_BITS EnsurePageStructParents(OPAQUE_64_BITS cosPage, int pageNum)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsurePageStructParents", "Begin");
            try
            {
                OPAQUE_64_BITS pageStructParentsEntry = CosLayer.CosDictGet(cosPage, StructParents);
                int pageStructParentsEntryType = CosLayer.CosObjGetType(pageStructParentsEntry);
                int parentNum = -1;

                OPAQUE_64_BITS pageContentsStructArray;

                // A missing or non-integer StructParents gets the next free number. For example,
                // if _lastEntryInParentTree is 4, the page gets 5, entry 5 is marked PAGE_ENTRY
                // and the counter becomes 5.
                if (pageStructParentsEntryType != (int)eCosType.CosInteger)
                {
                    pageStructParentsEntry = CosLayer.CosNewInteger(_cosDoc, 0, _lastEntryInParentTree + 1);
                    CosLayer.CosDictPut(cosPage, StructParents, pageStructParentsEntry);
                    _StructParentsEntries[(_lastEntryInParentTree + 1)] = PAGE_ENTRY;
                    _lastEntryInParentTree++;

                    //Update Next Key
                    UpdateParentTreeNextKey();
                    Log(string.Format("Assigned StructParents for page {0}. Note this entry may be removed later.", pageNum + 1), "Debug", "Low");
                }

                parentNum = CosLayer.CosIntegerValue(pageStructParentsEntry);

                //Check if Parent Number corresponds to an element in ParentTree
                OPAQUE_64_BITS contentStructArray = CosNull;
                // A number is reassigned when the parent tree has no entry for it or when
                // _StructParentsEntries already records it. In that case a new empty array is
                // stored in the tree under the new number.
                if (PDLayer.PDNumTreeGet(_parentTree, parentNum, ref contentStructArray) != 1 || _StructParentsEntries.ContainsKey(parentNum))
                {
                    //No such entry; assign a new one
                    parentNum = _lastEntryInParentTree + 1;
                    pageStructParentsEntry = CosLayer.CosNewInteger(_cosDoc, 0, _lastEntryInParentTree + 1);
                    CosLayer.CosDictPut(cosPage, StructParents, pageStructParentsEntry);
                    _StructParentsEntries[(_lastEntryInParentTree + 1)] = PAGE_ENTRY;
                    _lastEntryInParentTree++;
                    //Update Next Key
                    UpdateParentTreeNextKey();
                    contentStructArray = CosLayer.CosNewArray(_cosDoc, 0, 1);
                    PDLayer.PDNumTreePut(_parentTree, parentNum, contentStructArray);
                    Log(string.Format("Added an entry in the ParentTree corresponding to StructParents in page {0}", pageNum + 1), "Debug", "Low");
                }

                //Check if the Parent Entry corresponds to an array in ParentTree
                if (CosLayer.CosObjGetType(contentStructArray) == (int)eCosType.CosArray)
                {
                    pageContentsStructArray = contentStructArray;
                    _StructParentsEntries[parentNum] = PAGE_ENTRY;
                }
                else
                {
                    parentNum = _lastEntryInParentTree + 1;
                    pageStructParentsEntry = CosLayer.CosNewInteger(_cosDoc, 0, _lastEntryInParentTree + 1);
                    CosLayer.CosDictPut(cosPage, StructParents, pageStructParentsEntry);
                    _StructParentsEntries[(_lastEntryInParentTree + 1)] = PAGE_ENTRY;
                    _lastEntryInParentTree++;
                    //Update Next Key
                    UpdateParentTreeNextKey();
                    pageContentsStructArray = CosLayer.CosNewArray(_cosDoc, 0, 1);
                    PDLayer.PDNumTreePut(_parentTree, parentNum, pageContentsStructArray);
                    Log(string.Format("Entry in the ParentTree corresponding to StructParents in page {0} is not an array. Fixing.", pageNum + 1), "Debug", "Low");
                }
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsurePageStructParents", "Finish");
                return pageContentsStructArray;
            }
            catch (Exception)
            {
                // Any failure in this method surfaces as a ParentTreeException, and the original
                // message is not carried over.
                throw new ParentTreeException("Exception");
            }
        }
        /// <summary>
        /// Returns the form's StructParents number only when it is an integer that maps to an array
        /// in the parent tree; every other case returns -1.
        /// </summary>
        private int GetFormXObjectStructParentsEntry(OPAQUE_64_BITS formCos, ref OPAQUE_64_BITS entryInTree)
        {
            try
            {
                entryInTree = CosNull;
                OPAQUE_64_BITS pageStructParentsEntry = CosLayer.CosDictGet(formCos, StructParents);
                int pageStructParentsEntryType = CosLayer.CosObjGetType(pageStructParentsEntry);
                if (pageStructParentsEntryType == (int)eCosType.CosInteger)
                {
                    int parentNum = CosLayer.CosIntegerValue(pageStructParentsEntry);

                    //Check if Parent Number corresponds to an element in ParentTree
                    if (PDLayer.PDNumTreeGet(_parentTree, parentNum, ref entryInTree) == 1)
                    {
                        if (CosLayer.CosObjGetType(entryInTree) == (int)eCosType.CosArray)
                        {
                            return parentNum;
                        }
                    }
                }
                // On -1, entryInTree is CosNull or whatever non-array value the tree held for that
                // number, so callers should rely on the return value.
                return -1;
            }
            catch (Exception ex)
            {
                throw new ParentTreeException(ex.Message);
            }
        }

        /// <summary>
        /// Read-only counterpart to EnsurePageStructParents. It makes no repairs: a lookup failure
        /// or a non-array value is reported as a ParentTreeException.
        /// </summary>
        private OPAQUE_64_BITS GetPageStructParentsEntry(OPAQUE_64_BITS cosPage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetPageStructParentsEntry", "Begin");
            OPAQUE_64_BITS pageStructParentsEntry = CosLayer.CosDictGet(cosPage, StructParents);
            int parentNum = CosLayer.CosIntegerValue(pageStructParentsEntry);
            OPAQUE_64_BITS contentStructArray = CosNull;

            try
            {
                PDLayer.PDNumTreeGet(_parentTree, parentNum, ref contentStructArray);
            }
            catch (Exception)
            {
                throw new ParentTreeException("Unable to retrieve element from ParentTree. ParentTree is corrupt; attempt to reconstruct.");
            }

            if (CosLayer.CosObjGetType(contentStructArray) == (int)eCosType.CosArray)
            {
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetPageStructParentsEntry", "Finish");
                return contentStructArray;
            }
            else
                throw new ParentTreeException("Invalid parent entry in ParentTree. ParentTree is corrupt; attempt to reconstruct.");
        }

        /// <summary>
        /// Handles one content list, whether a page's or a nested form's. Containers, forms and
        /// text are passed to their handlers, and other element types are left as they are.
        /// </summary>
        private void ValidateContent(OPAQUE_64_BITS cosPage, int pageNum, OPAQUE_64_BITS containingStm, IntPtr content, OPAQUE_64_BITS numTreeEntry, FormXObjectHead head, FormXObjectInstance formInstance, Boolean parentFormXObjRemoveMCID, Boolean parentContainerHasMCID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateContent", "Begin");
            
            int numElems = PDELayer.PDEContentGetNumElems(content);
            ELog(string.Format("Validating {0} content elements", numElems));
            // Elements are visited from last to first, and each handler receives the list and the
            // index. If a handler removes element i, the elements still to visit keep their
            // indices.
            for (int i = numElems - 1; i >= 0; i--)
            {
                IntPtr cont = PDELayer.PDEContentGetElem(content, i);
                int type = PDELayer.PDEObjectGetType(cont);
                switch ((ePDEType)type)
                {
                    case ePDEType.kPDEContainer:
                        HandleContainerElement(cont, cosPage, pageNum, containingStm, content, numTreeEntry, head, formInstance, parentFormXObjRemoveMCID, parentContainerHasMCID, i);
                        break;

                    case ePDEType.kPDEForm:
                        HandleFormElement(cont, cosPage, pageNum, head, formInstance, parentContainerHasMCID, content, i);
                        break;

                    case ePDEType.kPDEText:
                        HandleTextElement(cont, pageNum, content, i);
                        break;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateContent", "Finish");
        }
    }
}
