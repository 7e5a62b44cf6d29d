/*
 * Checks the structure elements of a PDF tag tree in place through the SDK's Cos and PDS layers,
 * and repairs or removes entries that fail the checks. ValidateAndFixElement is the recursive
 * driver. It marks each element as visited in _cosObjectsAndTags and runs the type, attribute, Pg,
 * ID and property checks on it. It then walks its kids, sending marked content to
 * ValidateAndFixMC, object references to ValidateAndFixOBJR and nested elements back to itself.
 * Kids the SDK cannot read go to TryFixElement, and TryFixRootElement handles one entry of a root
 * K entry with a fresh recursion at depth 0. Every removal shrinks the kid list, so the walkers
 * re-read the count and step the index back.
 */
namespace CyviDor.Acrobat.StructureValidator
{
    using CyviDor.Acrobat.Sdk;
    using CyviDor.Acrobat.Sdk.Structs;
    using CyviDor.Model.Impl.Common;
    using System;
    using System.Linq;

    using AS = CyviDor.Acrobat.Sdk.Functions.ASLayer;
    using Cos = CyviDor.Acrobat.Sdk.Functions.CosLayer;
    using CosTypes = CyviDor.Acrobat.Sdk.Enums.eCosType;
    using PD = CyviDor.Acrobat.Sdk.Functions.PDLayer;
    using PDS = CyviDor.Acrobat.Sdk.Functions.PDSLayer;

    public partial class IntegrityValidator
    {
        /// <summary>
        /// Keeps the A entry only when it is a dictionary, array or null; any other type drops the
        /// whole entry at once. Each attribute object that survives must be a dictionary with a
        /// name-typed O entry, or it is removed. The method returns true on every path, so callers
        /// cannot tell from the result whether anything changed.
        /// </summary>
        private bool ValidateAndFixStructureAttributes(OPAQUE_64_BITS pdsElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureAttributes", "Begin");
            OPAQUE_64_BITS A_Root = Cos.CosDictGet(pdsElement, A);
            switch (Cos.CosObjGetType(A_Root))
            {
                case (int)CosTypes.CosDict:
                case (int)CosTypes.CosArray:
                case (int)CosTypes.CosNull:
                    break;
                default:
                    Cos.CosDictRemove(pdsElement, A);
                    Log("Removed invalid attribute object in Structure Element", "Debug", "Low");
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureAttributes", "Finish");
                    return true;
            }

            // A negative count from the SDK is taken as unreadable attributes, so the whole A
            // entry is dropped rather than looping over it.
            int attrCount = PDS.PDSElementGetNumAttrObjs(pdsElement);
            if (attrCount < 0)
            {
                Cos.CosDictRemove(pdsElement, A);
                Log("Removed invalid attribute object in Structure Element", "Debug", "Low");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureAttributes", "Finish");
                return true;
            }

            // Walks from the last index down so that removing object i never shifts an index not
            // yet visited. For example, with 3 objects, removing index 2 leaves indices 0 and 1
            // where they were.
            for (int i = attrCount - 1; i >= 0; i--)
            {
                OPAQUE_64_BITS attrObj = CosNull;
                PDS.PDSElementGetAttrObj(pdsElement, i, ref attrObj);

                int pdsBaseType = Cos.CosObjGetType(attrObj);
                switch (pdsBaseType)
                {
                    case (int)CosTypes.CosDict:
                        break;
                    default:
                        PDS.PDSElementRemoveAttrObj(pdsElement, attrObj);
                        Log("Removed invalid attribute object for structure element", "Debug", "Low");
                        continue;
                }

                // Validate O entry exists in attribute dictionary
                OPAQUE_64_BITS O = Cos.CosDictGet(attrObj, this.O);
                // An O entry that is absent reads back as a null object, so it fails this check
                // the same way a non-name value does, and the attribute object is removed.
                if (Cos.CosObjGetType(O) != (int)CosTypes.CosName)
                {
                    PDS.PDSElementRemoveAttrObj(pdsElement, attrObj);
                    Log("Removed invalid attribute object for structure element", "Debug", "Low");
                    continue;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixStructureAttributes", "Finish");
            return true;

        }
        /// <summary>
        /// Returns false when the element was already visited or its kid count cannot be read, and
        /// the caller then detaches the reference. Otherwise it returns true, even after removing
        /// kids. depth is incremented before the limit check, so a root entry passed with 0 is at
        /// level 1. The ref flag is shared by the whole recursion and handed to every Acquire call.
        /// </summary>
        private bool ValidateAndFixElement(OPAQUE_64_BITS pdsElement, uint depth, ref bool commitLastAcquiredPDEContent)
        {
            depth++;
            OPAQUE_64_BITS currK = CosNull;
            // Going past the nesting limit throws instead of returning false. The exception leaves
            // the whole recursion rather than removing a single kid.
            if (depth > MAX_TAG_NESTING) throw new Exception("Unsupported tag nesting level (exceeded " + MAX_TAG_NESTING + "). Document needs to be retagged.");

            // A repeated element means a cycle or a second parent. Returning false makes the
            // caller cut this reference, so each element is processed under the first parent that
            // reached it.
            if (_cosObjectsAndTags.ContainsKey(pdsElement))
            {
                return false;
            }

            // The element is recorded before its kids are walked, so a kid chain that leads back
            // here is caught by the check above.
            _cosObjectsAndTags[pdsElement] = true;

            // The element's own entries are checked before its kids. An ID failure throws
            // IDTreeException, and that exception is not caught here.
            ValidateAndFixStructureType(pdsElement);
            ValidateAndFixStructureAttributes(pdsElement);
            ValidatePgEntryInStructElement(pdsElement);
            ValidateIDInStructElement(pdsElement);
            ValidatePropertiesInStructElement(pdsElement);

            int numKids = 0;
            try
            {
                numKids = PDS.PDSElementGetNumKids(pdsElement);
            }
            catch (Exception)
            {
                Log("An exception thrown while getting kids for PDS Element", "Debug", "Low");
                return false;
            }

            // After each removal numKids is re-read and i stepped back, so the next pass reads the
            // kid that slid into slot i. For example, with 3 kids, removing index 1 makes numKids
            // 2 and i 0, and the loop then reads index 1 again.
            for (int i = 0; i < numKids; i++)
            {
                PDSMCInfo mcInfo = new PDSMCInfo { size = InternalModelUtil.PDSMCInfoSize };
                IntPtr mstuff = NULL;
                OPAQUE_64_BITS containingStm = CosNull;
                ushort kidType = 0;
                try
                {
                    kidType = PDS.PDSElementGetKidWithMCInfo(pdsElement, i, ref currK, ref mcInfo, ref mstuff, ref containingStm);
                    if (kidType == 65535) throw new Exception(); //bug in SDK, exception may not always be thrown if error encountered

                }
                catch (Exception)
                {
                    // A result of -1 means slot i is gone, so the count is refreshed and the index
                    // stepped back. Any other result leaves the index as it is.
                    int returnCode = TryFixElement(pdsElement, i);
                    if (returnCode == -1) // Entry was removed
                    {
                        numKids = PDS.PDSElementGetNumKids(pdsElement);
                        i--;
                    }
                    else if (returnCode == 0)
                    {

                        //Valid element fixed. Nothing more to do since curr Recurse into currK in later iteration
                    }
                    // Whatever TryFixElement did, the type dispatch below is skipped for this
                    // index.
                    continue;
                }

                if (kidType == MC)
                {
                    // The marked content's page object is turned into a page number, and that
                    // page's tagged content is acquired before the kid is checked.
                    int pageNum = PD.PDPageNumFromCosObj(mcInfo.page);
                    taggedPdeContainerRetriever.Acquire(pageNum, commitLastAcquiredPDEContent);

                    // When the content is not direct and form XObject tagging is off, the kid is
                    // removed. Page content is acquired first, and the shared flag is set to true
                    // for later Acquire calls.
                    if (mcInfo.directContent == 0 && !supportFormXObjectTagging)
                    {
                        taggedPdeContainerRetriever.EnsurePagePdeContentIsAcquired();
                        commitLastAcquiredPDEContent = true;
                        RemoveFormXObjectMcKid(pdsElement, mcInfo, mstuff);

                        //if the act of removal caused head/body collapse
                        numKids = PDS.PDSElementGetNumKids(pdsElement);
                        i--;
                    }
                    else
                    {
                        // For direct content the stream comes from the kid call; otherwise the
                        // stream recorded in mcInfo is used.
                        OPAQUE_64_BITS effectiveContainingStm = mcInfo.directContent == 1 ? containingStm : mcInfo.containingStm;
                        // The container pointer is fetched again only when form XObject tagging
                        // and file retrieval are both on and the stream has more than one key
                        // recorded. A null result keeps the pointer from the kid call.
                        if (supportFormXObjectTagging && retrieveMcKidPtrFromFile && _pagesAndIdsHashtable.ContainsKey(containingStm) && _pagesAndIdsHashtable[containingStm].Keys.Count > 1)
                        {
                            IntPtr ptr = taggedPdeContainerRetriever.GetTaggedPdeContainer(pageNum, mcInfo);
                            if (ptr != NULL) mstuff = ptr;
                        }
                        // ValidateAndFixMC receives both the stream from the kid call and the
                        // effective one chosen above. A false result removes slot i from this
                        // element's K entry.
                        bool res = ValidateAndFixMC(mstuff, mcInfo.mcid, containingStm, effectiveContainingStm, pdsElement, pageNum);

                        if (!res)
                        {
                            Log(String.Format("Invalid Marked container at index {0}. Removing", i), "Debug", "Low");
                            RemoveElementFromParent(pdsElement, i);

                            //Most likely caused head/body collapse 
                            numKids = PDS.PDSElementGetNumKids(pdsElement);
                            i--;
                        }
                    }
                }
                else if (kidType == OBJR)
                {
                    // An OBJR kid counts as valid only when it is a dictionary and
                    // ValidateAndFixOBJR accepts it. Every other case goes to RemoveOBJRChild.
                    bool success = false;
                    if (Cos.CosObjGetType(currK) == (int)CosTypes.CosDict)
                    {
                        success = ValidateAndFixOBJR(currK, pdsElement, containingStm);
                    }

                    if (!success)
                    {
                        Log(String.Format("Invalid OBJR at index {0}. Removing..", i), "Debug", "Low");
                        RemoveOBJRChild(pdsElement, currK, i);

                        //Most likely caused head/body collapse 
                        numKids = PDS.PDSElementGetNumKids(pdsElement);
                        i--;
                    }
                }
                else
                {
                    //currK is not a validated marked content reference or validated page content reference
                    //Try to determine why it is not and attempt fix
                    //if all else fails, remove array from tree
                    if (Cos.CosObjIsIndirect(currK) == 0)
                    {
                        // A kid that is a direct object is cut from K without recursing into it.
                        Log("PDS Element is not an indirect dictionary, removing from parent using brute force!", "Debug", "Low");
                        RemoveElementFromParent(pdsElement, i);

                        //Most likely caused head/body collapse 
                        numKids = PDS.PDSElementGetNumKids(pdsElement);
                        i--;
                    }
                    else
                    {
                        // A kid not yet visited has its parent entry made to point at this element
                        // before recursing, so checks inside the kid see the right parent.
                        if (!_cosObjectsAndTags.ContainsKey(currK)) ValidateAndFixParentEntry(currK, pdsElement);

                        // The recursion passes the current depth, which the callee increments. A
                        // false result, including for an already visited kid, removes slot i from
                        // this element.
                        if (!ValidateAndFixElement(currK, depth, ref commitLastAcquiredPDEContent))
                        {
                            Log("Failed to validate PDS element, removing from parent using brute force!", "Debug", "Low");
                            RemoveElementFromParent(pdsElement, i);

                            //Most likely caused head/body collapse 
                            numKids = PDS.PDSElementGetNumKids(pdsElement);
                            i--;
                        }
                        else
                        {
                            //PDS Element fixed and valid. 
                            //Recurse into curr_k in next interation
                        }
                    }
                }
            }
            // True means the element itself stays, even if some of its kids were removed.
            return true;
        }

        /// <summary>
        /// Checks if a property field in the PDS element is the accepted valid type. If not, removes property field.
        /// </summary>
        /// <param name="pdsElement"></param>
        private void ValidatePropertiesInStructElement(OPAQUE_64_BITS pdsElement)
        {
            // A string value is kept, and so is a null one (an absent key). A name value is
            // replaced by a string holding the name's text, unless that text is blank. Any other
            // type is simply removed. Exceptions are swallowed, so properties handled before a
            // failure stay changed.
            try
            {
                foreach (ushort propertyAtom in properties)
                {
                    string property = InternalModelUtil.GetString(propertyAtom);
                    OPAQUE_64_BITS propertyCosObj = Cos.CosDictGet(pdsElement, propertyAtom);
                    if (Cos.CosObjGetType(propertyCosObj) != (int)CosTypes.CosString && Cos.CosObjGetType(propertyCosObj) != (int)CosTypes.CosNull)
                    {
                        string val = null;
                        if (Cos.CosObjGetType(propertyCosObj) == (int)CosTypes.CosName)
                        {
                            val = InternalModelUtil.GetString(Cos.CosNameValue(propertyCosObj));
                        }

                        Cos.CosDictRemove(pdsElement, propertyAtom);
                        Log(property + " for PDS Element is of invalid type, removing " + property, "Debug", "Low");

                        if (!String.IsNullOrWhiteSpace(val))
                        {
                            int bufLenInBytes = 0;
                            // The text buffer from GetPDTextBuffer is released with ASfree after
                            // the new string is stored.
                            IntPtr buf = InternalModelUtil.GetPDTextBuffer(val, ref bufLenInBytes);
                            Cos.CosDictPut(pdsElement, propertyAtom, Cos.CosNewString(_cosDoc, 0, buf, bufLenInBytes));
                            AS.ASfree(buf);
                            Log("Value of " + property + " for tag was a name object. Converted to string " + val + " and set appropriately", "Debug", "Low");
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Every path that does not keep the element's current ID falls through to the new-ID step
        /// at the end. That covers an invalid type, a blank string, a duplicate, an ID tree entry
        /// for another element, and a missing ID on a TH or Note element. A missing ID on any other
        /// element type is left alone. All exceptions come out as IDTreeException.
        /// </summary>
        private void ValidateIDInStructElement(OPAQUE_64_BITS pdsElement)
        {

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIDInStructElement", "Begin");
            try
            {
                OPAQUE_64_BITS cosID = Cos.CosDictGet(pdsElement, ID);
                ushort pdsElemType = PDS.PDSElementGetType(pdsElement);
                if (Cos.CosObjGetType(cosID) != (int)CosTypes.CosString && Cos.CosObjGetType(cosID) != (int)CosTypes.CosNull)
                {
                    Cos.CosDictRemove(pdsElement, ID);
                    Log("ID for PDS Element is of invalid type, removing ID", "Debug", "Low");
                }
                else if (Cos.CosObjGetType(cosID) == (int)CosTypes.CosString)
                {
                    // The ID text is read back through PDSElementGetID rather than from the Cos
                    // string obtained above.
                    string id = InternalModelUtil.GetString(pdsElement, PDS.PDSElementGetID);

                    if (!String.IsNullOrWhiteSpace(id))
                    {
                        int bufLenInBytes = 0;
                        IntPtr buf = InternalModelUtil.GetPDTextBuffer(id, ref bufLenInBytes);

                        OPAQUE_64_BITS existingElement = CosNull;
                        // _idsAndElementsHashtable holds the IDs claimed earlier in this pass. An
                        // ID already there is a duplicate, and this element gets a fresh one.
                        if (!_idsAndElementsHashtable.ContainsKey(id))
                        {
                            PDS.PDSTreeRootGetElementFromID(_pdsStructTreeRoot, buf, bufLenInBytes, ref existingElement);
                            if (Cos.CosObjGetType(existingElement) != (int)CosTypes.CosNull)
                            {
                                // A result of 1 means the tree entry for this ID is this element,
                                // so the ID is kept, claimed and the method returns.
                                if (Cos.CosObjEqual(pdsElement, existingElement) == 1)
                                {
                                    PDS.PDSElementClearID(pdsElement);
                                    PDS.PDSElementSetID(pdsElement, buf, bufLenInBytes);
                                    _idsAndElementsHashtable[id] = pdsElement;
                                    AS.ASfree(buf);
                                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIDInStructElement", "Finish");
                                    return;
                                }
                                else
                                {
                                    Log("Id set for PDS element refers to a different element in the IDTree. Removing.", "Debug", "Low");
                                    // The tree entry points at another element, so it is taken out
                                    // of the tree. The ID is then cleared below and a new one
                                    // assigned.
                                    PD.PDNameTreeRemove(_idTree, buf, bufLenInBytes);
                                }
                            }
                            else //Insert it into ID tree
                            {
                                Log("Unable to find ID " + id + " in ID Tree, attempting to insert it.", "Debug", "Low");

                                PDS.PDSElementClearID(pdsElement);
                                PDS.PDSElementSetID(pdsElement, buf, bufLenInBytes);
                                _idsAndElementsHashtable[id] = pdsElement;

                                AS.ASfree(buf);
                                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIDInStructElement", "Finish");
                                return;
                            }
                        }
                        else
                        {
                            Log("The ID " + id + " has already been assigned to a different PDSElement. Removing.", "Debug", "Low");
                        }
                        // Reached for both the duplicate case and the mismatched tree case. The
                        // old ID is cleared before the new-ID step runs.
                        PDS.PDSElementClearID(pdsElement);
                        AS.ASfree(buf);
                    }
                    else
                    {
                        // A blank ID is dropped, and execution continues to the new-ID step, so
                        // the element ends up with a generated ID.
                        Cos.CosDictRemove(pdsElement, ID);
                        Log("ID for PDS Element is an empty string, removing ID", "Debug", "Low");
                    }
                }

                else if (Cos.CosObjGetType(cosID) == (int)CosTypes.CosNull && pdsElemType != AS.ASAtomFromString("TH") && pdsElemType != AS.ASAtomFromString("Note"))
                { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIDInStructElement", "Finish"); return; }


                // Create a new ID or insert ID into IDTree

                Log("Assigning a new ID to the PDS Element", "Debug", "Low");
                // A GUID's 16 bytes encode to 24 Base64 characters, the last two being '='
                // padding. Keeping the first 22 drops exactly the padding, and '/' and '+' become
                // '_' and '-'.
                Guid guid = Guid.NewGuid();
                String idStr = Convert.ToBase64String(guid.ToByteArray()).Substring(0, 22);
                idStr = idStr.Replace("/", "_").Replace("+", "-");
                int idLen = 0;
                IntPtr idBuf = InternalModelUtil.GetPDTextBuffer(idStr, ref idLen);
                PDS.PDSElementSetID(pdsElement, idBuf, idLen);
                AS.ASfree(idBuf);
                // The generated ID is recorded so that a later element carrying the same text is
                // treated as a duplicate.
                _idsAndElementsHashtable[idStr] = pdsElement;

            }
            catch (Exception)
            {
                // Any failure in the steps above, including SDK exceptions, comes out as
                // IDTreeException, and the original exception is not passed on.
                throw new IDTreeException("Exception");
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIDInStructElement", "Finish");
        }


        /// <summary>
        /// For an array K, the entry at the index is removed when in range, and K itself is dropped
        /// once empty. For example, [a, b] at index 1 becomes [a], while index 5 changes nothing.
        /// Any other K type, including a missing one, drops K entirely. The return is always -1,
        /// the same removed code used by the TryFix methods.
        /// </summary>
        private int RemoveElementFromParent(OPAQUE_64_BITS parent, int indexWithinParent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveElementFromParent", "Begin");
            OPAQUE_64_BITS kids = Cos.CosDictGet(parent, K);
            OPAQUE_64_BITS pdsElem = CosNull;

            int kidsType = Cos.CosObjGetType(kids);
            switch (kidsType)
            {
                default:
                    Cos.CosDictRemove(parent, K);
                    break;
                case (int)CosTypes.CosArray:
                    if (Cos.CosArrayLength(kids) > indexWithinParent) Cos.CosArrayRemoveNth(kids, indexWithinParent);

                    // If removed all kids in parent element's K entry, remove entry
                    if (Cos.CosArrayLength(kids) == 0) Cos.CosDictRemove(parent, K);
                    break;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveElementFromParent", "Finish");
            return -1;
        }

        /// <summary>
        /// Works on one entry of the parent's K entry. Returns 0 when that entry is a structure
        /// element that ValidateAndFixElement accepts, and -1 in every other case. An integer K, a
        /// bad Type, a failed validation or a type other than StructElem all remove the entry. An
        /// out-of-range index returns -1 with nothing changed.
        /// </summary>
        private int TryFixRootElement(OPAQUE_64_BITS parent, int indexWithinParent, ref bool commitLastAcquiredPDEContent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Begin");
            OPAQUE_64_BITS kids = Cos.CosDictGet(parent, K);
            OPAQUE_64_BITS pdsElem = CosNull;

            int kidsType = Cos.CosObjGetType(kids);
            switch (kidsType)
            {
                case (int)CosTypes.CosInteger:
                    Log(String.Format("Element at index {0} in the tags root is an integer, removing.", indexWithinParent), "Debug", "Low");
                    Cos.CosDictRemove(parent, K);
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish");
                    return -1;
                case (int)CosTypes.CosDict:
                    pdsElem = kids;
                    break;
                case (int)CosTypes.CosArray:
                    if (Cos.CosArrayLength(kids) <= indexWithinParent) { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish"); return -1; }
                    pdsElem = Cos.CosArrayGet(kids, indexWithinParent);
                    break;

            }

            // An entry that is not a dictionary, including a null left by an unlisted K type,
            // skips this block and is removed at the end.
            if (Cos.CosObjGetType(pdsElem) == (int)CosTypes.CosDict)
            {
                OPAQUE_64_BITS tp = Cos.CosDictGet(pdsElem, Type);


                ushort tpAtom = 0;
                // A Type entry that is neither a name nor null removes the entry. A missing Type
                // is treated as StructElem further down.
                if (Cos.CosObjGetType(tp) != (int)CosTypes.CosName && Cos.CosObjGetType(tp) != (int)CosTypes.CosNull)
                {
                    Log(String.Format("Element at index {0} in the tags is a dictionary of an unknown type, removing.", indexWithinParent), "Debug", "Low");
                    if (kidsType == (int)CosTypes.CosArray)
                    {
                        Cos.CosArrayRemoveNth(kids, indexWithinParent);
                        if (Cos.CosArrayLength(kids) == 0) Cos.CosDictRemove(parent, K);
                    }
                    else
                    {
                        Cos.CosDictRemove(parent, K);
                    }
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish");
                    return -1;
                }

                if (Cos.CosObjGetType(tp) == (int)CosTypes.CosName)
                {
                    tpAtom = Cos.CosNameValue(tp);
                }
                else
                {
                    tpAtom = StructElem;
                }

                if (tpAtom == StructElem)
                {
                    // Depth 0 starts a fresh nesting count, since ValidateAndFixElement increments
                    // it to 1 for this entry.
                    bool success = ValidateAndFixElement(pdsElem, 0, ref commitLastAcquiredPDEContent);
                    if (!success)
                    {
                        Log(String.Format("Failed to fix element at index {0} in the tags root, removing.", indexWithinParent), "Debug", "Low");
                        RemoveElementFromParent(parent, indexWithinParent);
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish");
                        return -1;
                    }
                    else
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish");
                        return 0; //Valid element was fixed. Nothing more to do since curr_k was a valid pdsElement. Recurse into curr_k in later iteration
                    }

                }
            }

            // Reached for non-dictionary entries and for dictionaries whose Type name is anything
            // other than StructElem, such as OBJR.
            if (kidsType == (int)CosTypes.CosArray)
            {
                Log(String.Format("Element at index {0} in the tags root is invalid, removing.", indexWithinParent), "Debug", "Low");
                Cos.CosArrayRemoveNth(kids, indexWithinParent);

                // If removed all kids in root element's K entry, remove entry
                if (Cos.CosArrayLength(kids) == 0) Cos.CosDictRemove(parent, K);
            }
            else
            {
                Log(String.Format("Element at index {0} in the tags root is invalid, removing.", indexWithinParent), "Debug", "Low");
                Cos.CosDictRemove(parent, K);

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixRootElement", "Finish");
            return -1;
        }

        /// <summary>
        /// Returns -1 if the entry is removed after an attemp to fix. Returns 0 if the element was fixed. Returns 1 if no fix was needed
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="indexWithinParent"></param>
        /// <returns></returns>
        private int TryFixElement(OPAQUE_64_BITS parent, int indexWithinParent)
        {
            // The code returns 0 when an object reference is accepted or the index is past the
            // array end, and -1 when something was removed. An integer or dictionary K is examined
            // as a whole, and an array K yields the entry at the index. Only a dictionary typed
            // OBJR is given a repair attempt; every other entry, including a readable structure
            // element, is removed here.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixElement", "Begin");
            OPAQUE_64_BITS kids = Cos.CosDictGet(parent, K);
            OPAQUE_64_BITS pdsElem = CosNull;

            int kidsType = Cos.CosObjGetType(kids);
            switch (kidsType)
            {
                case (int)CosTypes.CosInteger:
                    pdsElem = kids;
                    break;
                case (int)CosTypes.CosDict:
                    //try to fix the element (OBJR)
                    pdsElem = kids;
                    break;
                case (int)CosTypes.CosArray:
                    if (Cos.CosArrayLength(kids) <= indexWithinParent)
                    {
                        // Returning 0 here makes the caller continue without refreshing its kid
                        // count.
                        Log(String.Format("Array size {0} is less than index {1}.", Cos.CosArrayLength(kids), indexWithinParent), "Exception", "High");
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixElement", "Finish");
                        return 0;
                    }
                    pdsElem = Cos.CosArrayGet(kids, indexWithinParent);
                    break;
            }

            if (Cos.CosObjGetType(pdsElem) == (int)CosTypes.CosDict)
            {
                OPAQUE_64_BITS tp = Cos.CosDictGet(pdsElem, Type);

                // A missing or non-name Type defaults to StructElem, which never matches OBJR, so
                // such entries fall through to removal.
                ushort tpAtom = StructElem;
                if (Cos.CosObjGetType(tp) == (int)CosTypes.CosName)
                {
                    tpAtom = Cos.CosNameValue(tp);
                }

                if (tpAtom == OBJR)
                {
                    OPAQUE_64_BITS objref = Cos.CosDictGet(pdsElem, A_Obj);
                    // ValidateAndFixOBJR gets a null containing stream here, since none came back
                    // from the failed kid call.
                    if (Cos.CosObjGetType(objref) == (int)CosTypes.CosDict && ValidateAndFixOBJR(pdsElem, parent, CosNull))
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixElement", "Finish");
                        return 0;
                    }
                    else
                    {
                        Log(String.Format("Removing OBJR at index {0}", indexWithinParent), "Debug", "Low");
                        RemoveOBJRChild(parent, pdsElem, indexWithinParent);
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixElement", "Finish");
                        return -1;
                    }
                }
            }

            // Same removal rule as RemoveElementFromParent, except that an out-of-range index
            // never reaches this point.
            if (kidsType == (int)CosTypes.CosArray)
            {
                Log(String.Format("Removing entry at index {0}", indexWithinParent), "Debug", "Low");
                Cos.CosArrayRemoveNth(kids, indexWithinParent);

                // If removed all kids in parent element's K entry, remove entry
                if (Cos.CosArrayLength(kids) == 0) Cos.CosDictRemove(parent, K);
            }
            else
            {
                Log("Removing entry", "Debug", "Low");
                Cos.CosDictRemove(parent, K);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "TryFixElement", "Finish");
            return -1;
        }

        /// <summary>
        /// Looks up the page number recorded for an annotation in _annotationsAndPageNumsHashtable.
        /// Returns -1 when the annotation has no entry there.
        /// </summary>
        private int GetAnnotationPage(OPAQUE_64_BITS annot)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetAnnotationPage", "Begin");
            if (!_annotationsAndPageNumsHashtable.ContainsKey(annot))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetAnnotationPage", "Finish");
                return -1;
            }

            int pageNum = (int) _annotationsAndPageNumsHashtable[annot];
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetAnnotationPage", "Finish");
            return pageNum;
        }


    }

}
