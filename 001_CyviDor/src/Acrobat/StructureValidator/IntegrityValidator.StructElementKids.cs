/*
 * Repairs the tag structure of a PDF through the Acrobat SDK's Cos, PD, PDS and AV layers. It
 * checks and, when needed, rebuilds the ParentTree number tree and the IDTree name tree on the
 * structure tree root, and brings ParentTreeNextKey back in line with the last parent-tree entry.
 * It checks each structure element's Pg and K entries against `_pagesAndIdsHashtable`, which maps
 * page, then content container, then MCID to the element that owns the content; it deletes
 * marked-content references that fail and shortens redundant ones to a bare MCID. Helpers that
 * remove form XObject and OBJR kids also clear the matching parent-tree entries, so they rely on
 * `ConfirmParentTreeExists` having set `_parentTree`. Enumeration callbacks cache font check
 * results and collect open documents into shared fields.
 */
using System;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model.Impl.Common;
namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
        /// <summary>
        /// Called for each key/value pair of a font resource dictionary; returns 1 only when the
        /// value is a font dictionary that `ValidateAndFixFontObject` accepts, and 0 otherwise.
        /// </summary>
        private ushort CosObjFontEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Begin");
            try
            {
                // A key that is not a name is skipped with 0 and not logged as an error; only an
                // exception while reading its type is logged.
                if (CosLayer.CosObjGetType(keyObj) != (int)eCosType.CosName)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                    return 0;
                }
            }
            catch
            {
                Log("An invalid font name", "Error", "Low");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                return 0;
            }

            // The name is turned into a string only so the log messages below can name the font.
            ushort atomValue = CosLayer.CosNameValue(keyObj);
            string fontName = InternalModelUtil.GetString(atomValue);

            // Results are cached per font object in `inspectedFonts`, so a font dictionary shared
            // by several resource dictionaries is checked and repaired only once. Later hits
            // return the stored 0 or 1 without logging again.
            if (inspectedFonts.ContainsKey(value))
            {
                return inspectedFonts[value];
            }

            try
            {
                // Every exit from this block, including the catch, stores its result in the cache
                // before returning. A font that failed once is never retried.
                int type = CosLayer.CosObjGetType(value);
                if (type != (int)eCosType.CosDict)
                {
                    Log("An invalid font object for font name " + fontName, "Error", "Low");
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                    inspectedFonts[value] = 0;
                    return 0;
                }
                if (!ValidateAndFixFontObject(value))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                    inspectedFonts[value] = 0;
                    return 0;
                }
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                inspectedFonts[value] = 1;
                return 1;
            }
            catch
            {
                Log("An invalid font encountered, font corrupt beyond repair.", "Error", "Low");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CosObjFontEnumProcCallback", "Finish");
                inspectedFonts[value] = 0;
                return 0;
            }

        }

        /// <summary>
        /// Static AV enumeration callback: appends each document handle to the shared `_openAVDocs`
        /// list and returns 1, which in the SDK's AVDocEnumProc convention keeps the enumeration
        /// going, so every open document is collected.
        /// </summary>
        private static ushort AVDocEnmProcCallback(IntPtr avDoc, IntPtr clientData)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "AVDocEnmProcCallback", "Begin");
            _openAVDocs.Add(avDoc);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "AVDocEnmProcCallback", "Finish");
            return 1;
        }

        /// <summary>
        /// Returns the cached `_lastEntryInParentTree` and only runs the number-tree enumeration
        /// while that cache holds -1. A second call after a successful fill does no work.
        /// </summary>
        private int GetLastEntryInParentTree()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLastEntryInParentTree", "Begin");
            if (_lastEntryInParentTree == -1)
            {
                IntPtr clientData = NULL;
                CosObjEnumProc cosObjEnumProc = CosObjEnumProcCallback;
                try
                {
                    // The callback is handed no client data, so any result it produces can reach
                    // the caller only through instance fields.
                    PDLayer.PDNumTreeEnumFunction(_parentTree, cosObjEnumProc, clientData);
                }
                catch
                {
                    // A failed enumeration marks the parent tree invalid and leaves the cache at
                    // -1, which `ConfirmParentTreeExists` treats as the signal to rebuild the
                    // tree.
                    _bInvalidParentTree = true;
                    _lastEntryInParentTree = -1;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLastEntryInParentTree", "Finish");
            return _lastEntryInParentTree;
        }

        /// <summary>
        /// Checks only the root node of the IDTree, using the type of its Names, Kids and Limits
        /// entries. Names and Kids are each rejected when they are a non-empty array paired with
        /// the other entry, or an empty array; any Limits on the root is rejected.
        /// </summary>
        private bool IsValidIDTreeSyntax()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Begin");
            OPAQUE_64_BITS names, kids, limits;
            names = CosLayer.CosDictGet(_idTree, Names);
            kids = CosLayer.CosDictGet(_idTree, Kids);
            limits = CosLayer.CosDictGet(_idTree, Limits);

            int namesType = CosLayer.CosObjGetType(names);
            int kidsType = CosLayer.CosObjGetType(kids);
            int limitsType = CosLayer.CosObjGetType(limits);

            //A name tree node shall have either a Kids or a Names entry but not both

            if (namesType == (int)eCosType.CosNull && kidsType == (int)eCosType.CosNull && limitsType == (int)eCosType.CosNull)
            {
                //An empty name tree without kids or names or limits is a valid name tree.
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Finish");
                return true;
            }
            else
            {


                //if Names exist
                if (namesType == (int)eCosType.CosArray)
                {
                    //Names is not null, Kids better not be an array and better be  null.
                    if (kidsType != (int)eCosType.CosNull || CosLayer.CosArrayLength(names) < 1)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Finish");
                        return false;
                    }
                }

                //If Kids exist
                if (kidsType == (int)eCosType.CosArray)
                {
                    //If Kids is not null, Names better not be an array and better be null.
                    if (namesType != (int)eCosType.CosNull || CosLayer.CosArrayLength(kids) < 1)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Finish");
                        return false;
                    }
                }

                // Reached when at least one entry is present. A root node must not carry Limits,
                // so a non-null Limits fails the tree even when Names and Kids are fine.
                if (limitsType != (int)eCosType.CosNull)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Finish");
                    return false;
                }

                //passed all of our sanity checks
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTreeSyntax", "Finish");
                return true;
            }
        }

        /// <summary>
        /// Sets `_bInvalidIDTree` on a syntax failure or an enumeration exception. The flag is
        /// never cleared here, so if it was already set on this instance the result stays false.
        /// </summary>
        private bool IsValidIDTree()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTree", "Begin");
            //first sanity check to make sure we have the necessary keys in the structure tree 
            //in case this function is called from somewhere else.
            if (!IsValidIDTreeSyntax())
            {
                _bInvalidIDTree = true;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTree", "Finish");
                return false;
            }

            IntPtr clientData = NULL;
            CosObjEnumProc cosObjEnumProc = CosObjNameEnumProcCallback;
            try
            {
                // Walks every name-tree entry through `CosObjNameEnumProcCallback`. Only an
                // exception from the walk itself is caught here.
                PDLayer.PDNameTreeEnumFunction(_idTree, cosObjEnumProc, clientData);
            }
            catch
            {
                _bInvalidIDTree = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidIDTree", "Finish");
            return !_bInvalidIDTree;
        }

        /// <summary>
        /// Fills the shared static `_openAVDocs` through `AVDocEnmProcCallback` and returns that
        /// same list object. A later call clears it again, and callers holding the earlier result
        /// see the new contents.
        /// </summary>
        private static List<IntPtr> GetOpenAVDocs()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetOpenAVDocs", "Begin");
            // Cleared first because the callback only appends; without this, handles from a
            // previous call would stay in the list.
            _openAVDocs.Clear();
            IntPtr clientData = NULL;
            AVDocEnumProc avEnumProc = AVDocEnmProcCallback;
            try
            {
                AVLayer.AVAppEnumDocsFunction(avEnumProc, clientData);
            }
            catch (Exception)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetOpenAVDocs", "Finish");
                // On an exception the caller gets null rather than a partly filled list, though
                // `_openAVDocs` keeps whatever was added before the failure.
                return null;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetOpenAVDocs", "Finish");
            return _openAVDocs;
        }

        /// <summary>
        /// Makes sure `_parentTree` refers to a usable number tree and that ParentTreeNextKey
        /// equals the last key plus one. Returns false only when no tree can be obtained.
        /// </summary>
        private bool ConfirmParentTreeExists()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmParentTreeExists", "Begin");
            // `EnsureNumTreeExists` returns CosNull when no tree can be obtained; that is the only
            // case that ends this method with false.
            _parentTree = EnsureNumTreeExists(ParentTree);
            if (CosLayer.CosObjEqual(_parentTree, CosNull) == 1)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmParentTreeExists", "Finish");
                return false;
            }

            // Called for its side effects: it fills `_lastEntryInParentTree` and, on a broken
            // tree, sets `_bInvalidParentTree`.
            GetLastEntryInParentTree();
            if (_bInvalidParentTree)
            {
                // Dropping the ParentTree key before calling `EnsureNumTreeExists` again makes it
                // produce a fresh tree instead of returning the broken one. The last entry is then
                // recomputed from the new tree.
                CosLayer.CosDictRemove(_pdsStructTreeRoot, ParentTree);
                _parentTree = EnsureNumTreeExists(ParentTree);
                if (CosLayer.CosObjEqual(_parentTree, CosNull) == 1)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmParentTreeExists", "Finish");
                    return false;
                }
                GetLastEntryInParentTree();
            }

            OPAQUE_64_BITS parentTreeNextKey = CosLayer.CosDictGet(_pdsStructTreeRoot, ParentTreeNextKey);
            // Example: if the last parent-tree key is 7, ParentTreeNextKey must be the integer 8.
            // A missing key, a non-integer or a value such as 5 all lead to
            // `UpdateParentTreeNextKey`.
            if (CosLayer.CosObjGetType(parentTreeNextKey) != (long)eCosType.CosInteger ||
                CosLayer.CosIntegerValue(parentTreeNextKey) != (_lastEntryInParentTree + 1))
            {
                UpdateParentTreeNextKey();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmParentTreeExists", "Finish");
            return true;
        }

        /// <summary>
        /// Same pattern for the IDTree: get or create it, and if `IsValidIDTree` rejects it, remove
        /// the key and let `EnsureNameTreeExists` create it again. Only a CosNull result returns
        /// false.
        /// </summary>
        private bool ConfirmIDTreeExists()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmIDTreeExists", "Begin");
            _idTree = EnsureNameTreeExists(IDTree);
            if (CosLayer.CosObjEqual(_idTree, CosNull) == 1)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmIDTreeExists", "Finish");
                return false;
            }

            if (!IsValidIDTree())
            {
                CosLayer.CosDictRemove(_pdsStructTreeRoot, IDTree);
                _idTree = EnsureNameTreeExists(IDTree);
                if (CosLayer.CosObjEqual(_idTree, CosNull) == 1)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmIDTreeExists", "Finish");
                    return false;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ConfirmIDTreeExists", "Finish");
            return true;
        }

        /// <summary>
        /// Wraps the page-number lookup so that an object the SDK cannot resolve to a page yields
        /// -1. Callers treat any negative number as "not a page of this document".
        /// </summary>
        private int SafePDPageNumFromCosObj(OPAQUE_64_BITS cosPage)
        {
            int num;
            try
            {
                num = PDLayer.PDPageNumFromCosObj(cosPage);
            }
            catch (Exception)
            {
                num = -1;
            }
            return num;
        }

        /// <summary>
        /// Checks an element's Pg against the page table, then checks its K kids against that Pg.
        /// Depending on the kid type, it removes Pg, removes K, or rewrites K.
        /// </summary>
        private void ValidatePgEntryInStructElement(OPAQUE_64_BITS pdsElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePgEntryInStructElement", "Begin");
            OPAQUE_64_BITS pgDict = CosLayer.CosDictGet(pdsElement, Pg);
            bool pgIsValid = false;
            //chec if 'Pg' is a valid page value
            if (CosLayer.CosObjGetType(pgDict) == (int)eCosType.CosDict)
            {
                // A dictionary Pg counts as valid only if it is a key of `_pagesAndIdsHashtable`,
                // its inner table holds the page itself as a container key (content drawn directly
                // on the page), and the SDK gives it a page number. If the table is empty, every
                // Pg fails and is removed.
                if (!_pagesAndIdsHashtable.ContainsKey(pgDict) || !_pagesAndIdsHashtable[pgDict].ContainsKey(pgDict) || SafePDPageNumFromCosObj(pgDict) < 0)
                {
                    // A dictionary Pg that fails is deleted. A Pg of any other type is left as it
                    // is, but `pgIsValid` stays false, which decides what happens to the kids
                    // below.
                    CosLayer.CosDictRemove(pdsElement, Pg);
                }
                else
                {
                    pgIsValid = true;
                }
            }

            OPAQUE_64_BITS children = CosLayer.CosDictGet(pdsElement, K);
            int childrenType = CosLayer.CosObjGetType(children);

            //element has no kids, remove Pg entry
            if (childrenType == (int)eCosType.CosNull)
            {
                // With no kids, a page reference has nothing to locate, so a valid Pg is dropped.
                if (pgIsValid)
                {
                    Log("Pg entry  found but there are no KChildren, removing Pg entry", "Debug", "Low");
                    CosLayer.CosDictRemove(pdsElement, Pg);
                }
                return;
            }

            else if (childrenType == (int)eCosType.CosInteger)
            {
                // An integer K is a bare MCID and can only be resolved through the element's Pg,
                // so without a valid Pg the MCID is deleted.
                if (!pgIsValid)
                {
                    Log("Pg entry not found or is invalid in tag, removing K integer value", "Debug", "Low");
                    CosLayer.CosDictRemove(pdsElement, K);
                }
                //it is valid, that's fine, no need to check MCR pages
                return;
            }
            else if (childrenType == (int)eCosType.CosDict)
            {
                // A single dictionary kid gets the same check as an array item. A remove result
                // deletes K, and Pg with it once nothing is left to locate. A replace result
                // rewrites K as the MCR's own MCID integer.
                int res = ValidateStructElementMCRs(pdsElement, pgDict, pgIsValid, children);
                if (res == ACTION_REMOVE)
                {
                    Log("Tag MCR entry invalid, removing K dictionary value", "Debug", "Low");
                    CosLayer.CosDictRemove(pdsElement, K);
                    if (pgIsValid)
                    {
                        CosLayer.CosDictRemove(pdsElement, Pg);
                    }
                }
                else if (res == ACTION_REPLACE_WITH_MCID)
                {
                    Log("A redundant MCR entry found in index, replacing with MCID", "Debug", "Low");
                    OPAQUE_64_BITS mcid = CosLayer.CosDictGet(children, MCID);
                    CosLayer.CosDictPut(pdsElement, K, mcid);
                }
                return;
            }
            else if (childrenType == (int)eCosType.CosArray)
            {
                int length = CosLayer.CosArrayLength(children);

                //MCRs are traversed from the end for safe delete
                for (int i = length - 1; i >= 0; i--)
                {
                    OPAQUE_64_BITS child = CosLayer.CosArrayGet(children, i);
                    int res = ValidateStructElementMCRs(pdsElement, pgDict, pgIsValid, child);
                    if (res == ACTION_REMOVE)
                    {
                        Log(string.Format("Tag child entry invalid, removing value in array at index {0}", i), "Debug", "Low");
                        // Replacements at index i are put back in the same slot, so they do not
                        // change the indexes still to be visited.
                        CosLayer.CosArrayRemoveNth(children, i);
                    }
                    else if (res == ACTION_REPLACE_WITH_MCID)
                    {
                        Log("A redundant MCR entry found in index, replacing with MCID", "Debug", "Low");
                        OPAQUE_64_BITS mcid = CosLayer.CosDictGet(child, MCID);
                        CosLayer.CosArrayPut(children, i, mcid);
                    }
                }
                // If every kid was removed, the empty K array and the now unneeded valid Pg are
                // deleted as well.
                if (CosLayer.CosArrayLength(children) == 0)
                {
                    Log("All children removed, removing K entry.", "Debug", "Low");
                    CosLayer.CosDictRemove(pdsElement, K);
                    if (pgIsValid)
                    {
                        CosLayer.CosDictRemove(pdsElement, Pg);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePgEntryInStructElement", "Finish");
        }

        /// <summary>
        /// Decides the fate of one kid of an element: ACTION_REMOVE, ACTION_REPLACE_WITH_MCID, or
        /// ACTION_NONE. Integer kids, MCR dictionaries and other dictionaries are handled; any
        /// other type is removed.
        /// </summary>
        private int ValidateStructElementMCRs(OPAQUE_64_BITS pdsElement, OPAQUE_64_BITS pg, bool validPgEntry, OPAQUE_64_BITS child)
        {
            int childType = CosLayer.CosObjGetType(child);
            if (childType == (int)eCosType.CosInteger)
            {

                // A bare integer MCID is kept only when the parent has a valid Pg to resolve it
                // against.
                if (!validPgEntry)
                {
                    //invalid kid, this child of K entry is an invalid MC
                    return ACTION_REMOVE;
                }
            }
            else if (childType == (int)eCosType.CosDict)
            {
                OPAQUE_64_BITS type = CosLayer.CosDictGet(child, Type);
                // Only dictionaries whose Type is the name MCR are checked. Other dictionaries,
                // such as those with no Type or a different Type, fall through to ACTION_NONE.
                if (CosLayer.CosObjGetType(type) == (int)eCosType.CosName)
                {
                    //this is MCR
                    if (CosLayer.CosNameValue(type) == MCR)
                    {
                        bool validPgKeySet=false;

                        //check the validity of Pg key of MCR dictionary
                        OPAQUE_64_BITS pageLocal = CosLayer.CosDictGet(child, Pg);

                        int pageLocalType = CosLayer.CosObjGetType(pageLocal);
                        // An MCR without its own dictionary Pg inherits the parent's page. This
                        // works only when the parent Pg is valid and the MCR's Pg is absent; a Pg
                        // of the wrong type is removed even when the parent is valid.
                        if (pageLocalType != (int)eCosType.CosDict)
                        {
                            //check if parent's Pg key is a valid indirect object
                            if (!validPgEntry)
                            {
                                return ACTION_REMOVE;
                            }
                            else
                            {
                                if (pageLocalType != (int)eCosType.CosNull)
                                {
                                    return ACTION_REMOVE;
                                }
                                else
                                {
                                    validPgKeySet = true;
                                    pageLocal = pg;
                                    pageLocalType = (int)eCosType.CosDict;

                                    //We know parent's 'Pg' key is valid and there is no 'Pg' key. We shall set the 'Pg' key.
                                    CosLayer.CosDictPut(child, Pg, pg);
                                }
                            }
                        }

                        if (validPgKeySet == false)
                        {
                            // An inherited page already passed these checks in
                            // `ValidatePgEntryInStructElement`, so only a page taken from the MCR
                            // itself is checked here.
                            if (!_pagesAndIdsHashtable.ContainsKey(pageLocal) || SafePDPageNumFromCosObj(pageLocal) < 0)
                            {
                                return ACTION_REMOVE;
                            }
                        }

                        OPAQUE_64_BITS mcid = CosLayer.CosDictGet(child, MCID);

                        int mcidType = CosLayer.CosObjGetType(mcid);
                        if (mcidType != (int)eCosType.CosInteger)
                        {
                            return ACTION_REMOVE;
                        }

                        int mcidValue = CosLayer.CosIntegerValue(mcid);
                        //let's make sure this child is correctly referenced in structure tree by its MCID and Pg

                        OPAQUE_64_BITS stm = CosLayer.CosDictGet(child, Stm);

                        int stmValueType = CosLayer.CosObjGetType(stm);

                        // With no Stm, the content lies directly on the page, so the container key
                        // is the page object itself. The MCID must be recorded under page → page →
                        // MCID.
                        if (stmValueType == (int)eCosType.CosNull)
                        {
                            if (!_pagesAndIdsHashtable[pageLocal].ContainsKey(pageLocal))
                            {
                                return ACTION_REMOVE;
                            }
                            if (!_pagesAndIdsHashtable[pageLocal][pageLocal].ContainsKey(mcidValue))
                            {
                                return ACTION_REMOVE;
                            }
                            // Unless `bStaticDeleteParentTree` is set, the element recorded for
                            // this MCID must be this same element. An MCR that points at content
                            // owned by a different element is removed.
                            if (!bStaticDeleteParentTree)
                            {
                                if (CosLayer.CosObjEqual(_pagesAndIdsHashtable[pageLocal][pageLocal][mcidValue], pdsElement) == 0)
                                {
                                    return ACTION_REMOVE;
                                }
                            }
                            // If the MCR's page is the parent's page, either inherited or equal,
                            // it adds nothing to a bare MCID. The caller then swaps the dictionary
                            // for its MCID integer.
                            if (validPgKeySet == true || CosLayer.CosObjEqual(pg, pageLocal) == 1)
                            {
                                //the MC is on the parent's page, so the Kid MC dictionary is replaced with just the MCID
                                return ACTION_REPLACE_WITH_MCID;
                            }
                        }
                        else if (stmValueType == (int)eCosType.CosStream)
                        {
                            if (!supportFormXObjectTagging)
                            {
                                return ACTION_REMOVE;
                            }

                            if (!_pagesAndIdsHashtable[pageLocal].ContainsKey( stm))
                            {
                                return ACTION_REMOVE;
                            }
                            if (!_pagesAndIdsHashtable[pageLocal][ stm].ContainsKey( mcidValue))
                            {
                                return ACTION_REMOVE;
                            }
                            if (!bStaticDeleteParentTree)
                            {
                                if (CosLayer.CosObjEqual(_pagesAndIdsHashtable[pageLocal][ stm][mcidValue], pdsElement) == 0)
                                {
                                    return ACTION_REMOVE;
                                }
                            }
                        }
                        else
                        {
                            return ACTION_REMOVE;
                        }
                    }
                }
            }
            else
            {
                return ACTION_REMOVE;
            }
            return ACTION_NONE;
        }

        /// <summary>
        /// Removes a marked-content kid that lives in a form XObject, then prunes the parent-tree
        /// entry that the form stream's StructParents key points to. This keeps the number tree
        /// consistent with the remaining content.
        /// </summary>
        private void RemoveFormXObjectMcKid(OPAQUE_64_BITS pdsElement, PDSMCInfo info, IntPtr pdeElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveFormXObjectContainer", "Begin");
            Log("Removing tagged container located in Form XObject..", "Debug", "Low");
            OPAQUE_64_BITS stm = info.containingStm;
            PDSLayer.PDSElementRemoveKidMC(pdsElement, stm, pdeElement);

            OPAQUE_64_BITS structParents = CosLayer.CosDictGet(stm, StructParents);
            if (CosLayer.CosObjGetType(structParents) == (int)eCosType.CosInteger)
            {
                int nKey = CosLayer.CosIntegerValue(structParents);
                OPAQUE_64_BITS pdsMCPotentialArray = CosNull;
                // The parent-tree value for a form's StructParents is expected to be an array
                // indexed by MCID, with one structure element per marked-content sequence.
                PDLayer.PDNumTreeGet(_parentTree, nKey, ref pdsMCPotentialArray);
                if (CosLayer.CosObjGetType(pdsMCPotentialArray) == (int)eCosType.CosArray)
                {
                    int length = CosLayer.CosArrayLength(pdsMCPotentialArray);
                    // Example: with an array of length 4 and MCID 2, slot 2 becomes null. With
                    // MCID 5 the array is left as it is, because the index is out of range.
                    if (length > info.mcid)
                    {
                        CosLayer.CosArrayPut(pdsMCPotentialArray, info.mcid, CosNull);
                    }

                    bool arrayContainsValidElem = false;
                    // Scans for any non-null slot. If all are null, no content in the form still
                    // maps to an element, so the tree entry and the form's StructParents key are
                    // both dropped.
                    for (int i = 0; i < length; ++i)
                    {
                        OPAQUE_64_BITS currentElem = CosLayer.CosArrayGet(pdsMCPotentialArray, i);
                        if (CosLayer.CosObjGetType(currentElem) != (int)eCosType.CosNull)
                        {
                            arrayContainsValidElem = true;
                            break;
                        }
                    }
                    if (!arrayContainsValidElem)
                    {
                        //all nulls, published structure array is useless.
                        PDLayer.PDNumTreeRemove(_parentTree, nKey);
                        CosLayer.CosDictRemove(stm, StructParents);
                    }

                }
                else
                {
                    // A value that is not an array is dropped from the number tree, but the form's
                    // StructParents key stays.
                    PDLayer.PDNumTreeRemove(_parentTree, nKey);
                }
            }
            else
            {
                //useless entry, remove
                CosLayer.CosDictRemove(stm, StructParents);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveFormXObjectContainer", "Finish");
        }

        /// <summary>
        /// Removes an OBJR kid at `indexWithinParent` and detaches the referenced object from the
        /// parent tree. Returns false only when an exception escapes the outer block.
        /// </summary>
        private bool RemoveOBJRChild(OPAQUE_64_BITS parent, OPAQUE_64_BITS child, int indexWithinParent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveOBJRChild", "Begin");
            bool failedPDSElementRemoveKidObjWithoutCrash = false;
            // The kid count taken before removal is the only way the method detects whether the
            // SDK removal worked. Errors from that call are swallowed.
            int numOfKidsBeforeRemovingOBJRChild = PDSLayer.PDSElementGetNumKids(parent);
            int childType = CosLayer.CosObjGetType(child);
            try
            {
                try
                {
                    if (childType == (int)eCosType.CosDict)
                        PDSLayer.PDSElementRemoveKidOBJ(parent, child);
                }
                catch (Exception)
                {
                }

                int numOfKidsAfterRemovingOBJRChild = PDSLayer.PDSElementGetNumKids(parent);
                // Anything other than exactly one fewer kid counts as a failed removal. A
                // non-dictionary child is never passed to the SDK, so for it this always falls
                // back to editing K directly.
                if (numOfKidsAfterRemovingOBJRChild != numOfKidsBeforeRemovingOBJRChild - 1)
                    failedPDSElementRemoveKidObjWithoutCrash = true;

                //either it failed to remove a kid child without a crash, or it is a malformed OBJR
                //reference, sometimes only kids values are removed. This ensures that it is removed even if a crash did not occur.
                if (failedPDSElementRemoveKidObjWithoutCrash)
                {
                    OPAQUE_64_BITS parentKid = CosLayer.CosDictGet(parent, K);
                    // In the fallback, a K that is neither null nor an array holds only this kid
                    // and is removed entirely. An array K loses the item at `indexWithinParent` if
                    // the index is in range, and is deleted once it is empty.
                    if (CosLayer.CosObjGetType(parentKid) != (int)eCosType.CosNull && CosLayer.CosObjGetType(parentKid) != (int)eCosType.CosArray)
                    {
                        Log("Removed invalid OBJR entry.", "Debug", "Low");
                        CosLayer.CosDictRemove(parent, K);
                    }
                    else if (CosLayer.CosObjGetType(parentKid) == (int)eCosType.CosArray)
                    {
                        if (CosLayer.CosArrayLength(parentKid) > indexWithinParent)
                        {
                            Log("Removed entry from array", "Debug", "Low");
                            CosLayer.CosArrayRemoveNth(parentKid, indexWithinParent);
                        }
                        if (CosLayer.CosArrayLength(parentKid) == 0)
                        {
                            CosLayer.CosDictRemove(parent, K);
                        }
                    }
                }

                if (childType == (int)eCosType.CosDict)
                {
                    // The object found under `A_Obj` in the OBJR loses any StructParent entry. If
                    // that entry was an integer, the number-tree entry under that key is also
                    // removed, but only when `PDNumTreeGet` reports it exists.
                    OPAQUE_64_BITS objrA = CosLayer.CosDictGet(child, A_Obj);
                    if (CosLayer.CosObjGetType(objrA) == (int)eCosType.CosDict)
                    {
                        OPAQUE_64_BITS objrStructParent = CosLayer.CosDictGet(objrA, StructParent);
                        int objrStructObjType = CosLayer.CosObjGetType(objrStructParent);
                        if (objrStructObjType != (int)eCosType.CosNull)
                        {
                            Log("Removed StructParent entry from OBJR", "Debug", "Low");
                            CosLayer.CosDictRemove(objrA, StructParent);
                        }
                        if (objrStructObjType == (int)eCosType.CosInteger)
                        {
                            int nKey = CosLayer.CosIntegerValue(objrStructParent);
                            OPAQUE_64_BITS dummy = CosNull;
                            if (PDLayer.PDNumTreeGet(_parentTree, nKey, ref dummy) == 1)
                            {
                                Log("Removed corresponding entry for struct parent of OBJR from Parent Tree", "Debug", "Low");
                                PDLayer.PDNumTreeRemove(_parentTree, nKey);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveOBJRChild", "Finish");
                return false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveOBJRChild", "Finish");
            return true;
        }

        /// <summary>
        /// Gives an element whose S entry is missing or not a name the default type P, as a direct
        /// name. The method always returns true.
        /// </summary>
        private bool ValidateAndFixStructureType(OPAQUE_64_BITS pdsElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureType", "Begin");
            OPAQUE_64_BITS typeValue = CosLayer.CosDictGet(pdsElement, S);
            if (CosLayer.CosObjGetType(typeValue) != (int)eCosType.CosName)
            {
                CosLayer.CosDictPut(pdsElement, S, CosLayer.CosNewName(_cosDoc, 0, P));
                Log("Added a default value of P for a missing structure type", "Debug", "Low");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureType", "Finish");
            return true;
        }
    }
}
