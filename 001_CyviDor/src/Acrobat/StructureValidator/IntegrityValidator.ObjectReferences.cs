/*
 * Checks and repairs the links between a tagged PDF's structure elements and what they point at:
 * annotation object references, marked-content IDs on pages and streams, and child-to-parent P
 * entries. ValidateAndFixOBJR finds the annotation behind a reference, checks it against the
 * annotation-to-parent table, hands page checking to ValidateAndFixPgEntryInOBJR, and keeps or
 * assigns a StructParent number in the parent tree. ValidateAndFixMC checks one MCID against
 * per-page, per-stream tables and fills a missing parent-tree array slot. All of them read and
 * update the shared instance tables, the parent tree and the highest-key counter, so they give
 * meaningful results only after those tables have been filled. Problems are written to a text
 * buffer through Log.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.IntegrityValidator;

namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
   /// <summary>
   /// Kind codes stored in _StructParentsEntries against a StructParent(s) number; ANNOT_ENTRY
   /// marks numbers taken by annotations.
   /// </summary>
   private static readonly int PAGE_ENTRY = 0;
        private static readonly int ANNOT_ENTRY = 1;
        private static readonly int FORMXOBJ_ENTRY = 2;

        private static readonly int ACTION_NONE = -1;
        private static readonly int ACTION_REMOVE = 0;
        private static readonly int ACTION_REPLACE_WITH_MCID = 1;

        private static readonly int MAX_TAG_NESTING = 50;


        /// <summary>
        /// Shorthand for a zero native pointer.
        /// </summary>
        private static readonly IntPtr NULL = IntPtr.Zero;

        private static IntegrityValidator _validator = null;


        /// <summary>
        /// Static list of native pointers, shared by every instance of the class.
        /// </summary>
        private static List<IntPtr> _openAVDocs = new List<IntPtr>();

        /// <summary>
        /// Makes sure an object-reference dictionary names a page that actually holds the
        /// annotation. Returns false without changes if any argument is not a dictionary, the
        /// annotation is invalid, or ObjR's Type is not the OBJR name. A Pg taken from ObjR, or
        /// else from parent, is accepted as is when that page lists annot among its annotations; a
        /// Pg found on parent is not copied into ObjR. In every other case ObjR's Pg is removed and
        /// rewritten from GetAnnotationPage, and the method returns false only when no page can be
        /// found.
        /// </summary>
        private bool ValidateAndFixPgEntryInOBJR(OPAQUE_64_BITS ObjR, OPAQUE_64_BITS annot, OPAQUE_64_BITS parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Begin");
            // -1 means no page has been found yet.
            int page = -1;

            // All three must be dictionaries before any key is read or written.
            if (!(CosLayer.CosObjGetType(ObjR) == (int)Acrobat.Sdk.Enums.eCosType.CosDict && CosLayer.CosObjGetType(annot) == (int)Acrobat.Sdk.Enums.eCosType.CosDict && CosLayer.CosObjGetType(parent) == (int)Acrobat.Sdk.Enums.eCosType.CosDict))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                return false;
            }

            // PDAnnotIsValid returns 1 for a valid annotation; any other value rejects it.
            if (PDLayer.PDAnnotIsValid(annot) != 1) {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                return false;
            }

            // ObjR must be a dict and have a correct Type key
            OPAQUE_64_BITS objRType = CosLayer.CosDictGet(ObjR, Type);
            // Type has to be a name object before its value can be compared with OBJR.
            if (CosLayer.CosObjGetType(objRType) != (int)Acrobat.Sdk.Enums.eCosType.CosName) {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                return false;
            }
            if (CosLayer.CosNameValue(objRType) != OBJR)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                return false;
            }

            // Retrieve the Pg entry, maybe from the parent if it's not found here.
            OPAQUE_64_BITS cosPage = CosLayer.CosDictGet(ObjR, Pg);
            // A non-dictionary Pg on ObjR falls back to the parent's Pg; a page found either way
            // is still checked against the annotation below.
            if (CosLayer.CosObjGetType(cosPage) != (int)Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                cosPage = CosLayer.CosDictGet(parent, Pg);
            }

            // If Pg entry is present and valid, we're done
            if (CosLayer.CosObjGetType(cosPage) == (int)Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                // Declared outside the try so the catch can release a page acquired before a
                // failure.
                IntPtr page2 = IntPtr.Zero;
                try
                {
                    // A negative page number skips the check and falls through to the repair path.
                    if ((page = PDLayer.PDPageNumFromCosObj(cosPage)) >= 0)
                    {
                        page2 = PDLayer.PDDocAcquirePage(_pdDoc, page);
                        // The page is accepted only when its annotation index for annot is
                        // non-negative, meaning the annotation really sits on it; page2 is
                        // released on both outcomes.
                        if (PDLayer.PDPageGetAnnotIndex(page2, annot) >= 0)
                        {
                            PDLayer.PDPageRelease(page2);
                            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                            return true;
                        }
                        PDLayer.PDPageRelease(page2);
                    }
                }
                catch (Exception)
                {
                    // Clobber exceptions
                    if (page2 != IntPtr.Zero)
                        PDLayer.PDPageRelease(page2);
                }
            }

            // If we're here we don't have a valid page tentative in OBJR/Pg

            // OBJR dict shall not contain the Pg key
            CosLayer.CosDictRemove(ObjR, Pg);

            // Check whether the annotation yields the page we should set.
            page = GetAnnotationPage(annot);
            // A negative result leaves ObjR with its Pg removed and returns false.
            if (page >= 0)
            {
                // The page is acquired only to read its Cos object, and is released right after
                // the put.
                IntPtr pdPage = PDLayer.PDDocAcquirePage(_pdDoc, page);
                OPAQUE_64_BITS targetPage = PDLayer.PDPageGetCosObj(pdPage);
                CosLayer.CosDictPut(ObjR, Pg, targetPage);
                PDLayer.PDPageRelease(pdPage);
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
                return true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixPgEntryInOBJR", "Finish");
            return false;
        }

        /// <summary>
        /// Checks that an annotation referenced from structure element parent links back to it
        /// through its StructParent key and the parent tree, repairing what it can. ObjR may be the
        /// annotation dictionary itself or a dictionary holding it under A_Obj. Returns false if
        /// the annotation is invalid, missing from _annotationsAndParentsHashtable, already linked
        /// to a non-null parent, or on the wrong page. Returns true once annot's StructParent maps
        /// to parent and both tables record the link; a failing parent-tree put surfaces as
        /// ParentTreeException.
        /// </summary>
        private bool ValidateAndFixOBJR(OPAQUE_64_BITS ObjR, OPAQUE_64_BITS parent, OPAQUE_64_BITS cosPage)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Begin");

            // Treat ObjR as the annotation first; if it is not a valid annotation dictionary, read
            // it from A_Obj and remember that ObjR is a wrapper whose Pg must be checked.
            OPAQUE_64_BITS annot = ObjR;
            bool hasObjRStructure = false;
            // Find the page number for the PD annotation
            if (CosLayer.CosObjGetType(annot) != (int)Acrobat.Sdk.Enums.eCosType.CosDict || PDLayer.PDAnnotIsValid(annot) != 1)
            {
                annot = CosLayer.CosDictGet(ObjR, A_Obj);
                hasObjRStructure = true;
            }
            if(CosLayer.CosObjGetType(annot) != (int)Acrobat.Sdk.Enums.eCosType.CosDict || PDLayer.PDAnnotIsValid(annot) != 1)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                return false;
            }

            // Only annotations already gathered into the table are handled here.
            if (!_annotationsAndParentsHashtable.ContainsKey(annot))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                return false;
            }
            
            OPAQUE_64_BITS knownParent = (OPAQUE_64_BITS)_annotationsAndParentsHashtable[annot];
            // A non-null recorded parent means the annotation is already linked, so a second
            // reference to it is rejected.
            if (CosLayer.CosObjGetType(knownParent) != (int)Acrobat.Sdk.Enums.eCosType.CosNull)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                return false;
            }

            // In the wrapper form, page checking is left to ValidateAndFixPgEntryInOBJR, which may
            // rewrite ObjR's Pg.
            if (hasObjRStructure)
            {
                if (!ValidateAndFixPgEntryInOBJR(ObjR, annot, parent))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                    return false;
                }
            }
            else
            {
                // Validate whether the parent tree's /Pg is equivalent to the Annotation's lookup in /AP
                int expectedPage = GetAnnotationPage(annot);
                if (expectedPage < 0)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                    return false;
                }

                // A page that differs from the annotation's page fails the reference unless
                // bStaticDeleteParentTree is set, in which case the mismatch is let through.
                int pageNumber = PDLayer.PDPageNumFromCosObj(cosPage);
                if (pageNumber != expectedPage && !bStaticDeleteParentTree)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                    return false;
                }
            }

            // Verify the structure parent key of the annotation
            OPAQUE_64_BITS cosNewSP = CosLayer.CosDictGet(annot, StructParent);
            // An existing StructParent is kept only if it is an integer that no page uses and that
            // the parent tree already maps to this parent; anything else is removed and replaced
            // below. With no key at all, the method goes straight to creating one.
            if (CosLayer.CosObjGetType(cosNewSP) != (int)Acrobat.Sdk.Enums.eCosType.CosNull)
            {
                if (CosLayer.CosObjGetType(cosNewSP) == (int)Acrobat.Sdk.Enums.eCosType.CosInteger)
                {

                    // The annotation's current StructParent number, checked against page entries
                    // and the parent tree before it is reused.
                    int StructParentsValue = CosLayer.CosIntegerValue(cosNewSP);

                    //check that no page object in the parent tree uses this sp value
                    if (!_StructParentsEntries.ContainsKey(StructParentsValue))
                    {

                        // Verify the value for the existing structure parent key of the Annotation
                        OPAQUE_64_BITS result = CosNull;
                        
                        // PDNumTreeGet returns 1 when the number is present; the stored value must
                        // be this very parent object for the number to be kept.
                        if (PDLayer.PDNumTreeGet(_parentTree, StructParentsValue, ref result) == 1)
                        {

                            // The structure parent existed and could be obtained from the Structure tree
                            // Verify whether it contains the annotation in its OBJR
                            if (CosLayer.CosObjEqual(result, parent) == 1)
                            {

                                // OK, the relevant structure parent contains the annotation in its OBJR

                                _annotationsAndParentsHashtable[annot] = parent;
                                // Claim the number for an annotation so later checks see it as
                                // taken.
                                _StructParentsEntries[StructParentsValue] = ANNOT_ENTRY;

                                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // The number is already used by a page entry, so the annotation's key is
                        // dropped and a fresh one is assigned.
                        Log("StructParent in annotation is in conflict with a StructParents entry of a page", "Debug", "Low");
                    }
                }
                
                // Structure parent present but either invalid or not verifiable,
                // so remove it
                
                CosLayer.CosDictRemove(annot, StructParent);
                // Records the removal in the report buffer.
                Log("Removing StructParent entry for annotation.", "Debug", "Low");
            }
            // New struct parent needs to be created
            // This entails adding a new structure parent, setting an entry in the /ParentTree, setting the Annotation's /StructParent entry,
            // setting an entry in _pageAndIdsHashtable,  and setting the Annotation's entry in _annotationsAndParentsHashtable
            CosLayer.CosDictPut(annot, StructParent, CosLayer.CosNewInteger(_cosDoc, 0, _lastEntryInParentTree + 1));

            // The new number is one past the highest known parent-tree key; for example, with
            // _lastEntryInParentTree at 41 the annotation gets StructParent 42 and the tree maps
            // 42 to parent. Any failure of the tree put is rethrown as ParentTreeException with an
            // empty message, after the annotation's key has already been written.
            try
            {
                PDLayer.PDNumTreePut(_parentTree, _lastEntryInParentTree + 1, parent);
            }
            catch (Exception)
            {
                // The original exception is not passed on; callers only see ParentTreeException.
                throw new ParentTreeException("");
            }
            
            // The entry is recorded under the new key before the counter moves up to that same
            // key; UpdateParentTreeNextKey then runs with the counter already advanced.
            _StructParentsEntries[_lastEntryInParentTree + 1] = ANNOT_ENTRY;
            _lastEntryInParentTree++;
            UpdateParentTreeNextKey();
            // Marking the annotation as linked makes any later reference to it fail the
            // known-parent check above.
            _annotationsAndParentsHashtable[annot] = parent;
            Log("Created a new StructParent value for annotation.", "Debug", "Low");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixOBJR", "Finish");
            return true;
        }

        /// <summary>
        /// Checks one marked-content sequence, mcid, inside containingStm on cosPage against the
        /// parent tree for structure element pdsElement. Returns false if the MCID was already
        /// claimed, if the container pdeElement has no elements, or if _pagesAndIdsHashtable has no
        /// entry for this page and stream. Otherwise it makes sure the parent-tree array named by
        /// the stream's StructParents holds pdsElement at index mcid, records the mapping, marks
        /// the MCID as claimed and returns true. pageNum is used only in messages, shown one
        /// higher.
        /// </summary>
        private bool ValidateAndFixMC(IntPtr pdeElement, int mcid, OPAQUE_64_BITS cosPage, OPAQUE_64_BITS containingStm, OPAQUE_64_BITS pdsElement, int pageNum)
        {

            // Entry trace for this method.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Begin"); 
            // Has this MCID already been tagged somewhere else
            if (_pagesAndMCIDsFromPDSHashtable.ContainsKey(cosPage) && _pagesAndMCIDsFromPDSHashtable[cosPage].ContainsKey(containingStm))
            {
                // Claimed MCIDs are kept per page and per content stream, so the same number in
                // two streams of one page is not a duplicate.
                IDictionary<int, bool> mcIdHashTable = _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm];
                if (mcIdHashTable.ContainsKey(mcid))
                {
                    // A second claim on the same MCID is reported and refused.
                    Log(string.Format("MCID {0} on page {1} has already been tagged in another tag.", mcid, (pageNum + 1).ToString()), "Minor", "High");
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Finish"); 
                    return false;
                }
            }

            // A null content pointer counts as zero elements, so it is handled like an empty
            // sequence.
            int n_tokens = 0;
            IntPtr content = PDELayer.PDEContainerGetContent(pdeElement);
            if (content != IntPtr.Zero)
                n_tokens = PDELayer.PDEContentGetNumElems(content);

            // Empty marked contents occur in some files, e.g. where the XML has instances of <BMC/><EMC/>
            if (n_tokens == 0)
            {
                // Empty sequences are reported and refused; nothing is changed.
                Log(string.Format("MCID {0} on page {1} is empty, removing.",
                    mcid, (pageNum + 1).ToString()), "Minor", "High");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Finish");
                return false;
            }
            else if (_pagesAndIdsHashtable.ContainsKey(cosPage) && _pagesAndIdsHashtable[cosPage].ContainsKey(containingStm))
            {
                // pageHash maps each MCID to the structure element expected for this page and
                // stream.
                Dictionary<int, OPAQUE_64_BITS> pageHash = _pagesAndIdsHashtable[cosPage][containingStm];
                if (pageHash.ContainsKey(mcid))
                {
                    // A match needs the recorded value to be a dictionary equal to pdsElement;
                    // then only the claimed flag is added and the parent tree is left alone.
                    OPAQUE_64_BITS value = pageHash[mcid];
                    if (CosLayer.CosObjGetType(value) == (int)Acrobat.Sdk.Enums.eCosType.CosDict && CosLayer.CosObjEqual(value, pdsElement) == 1)
                    {
                        // Set that we've been in this MCID
                        if (!_pagesAndMCIDsFromPDSHashtable.ContainsKey(cosPage))
                        {
                            // Both inner levels are created when missing, since the flag is
                            // written three dictionaries deep.
                            _pagesAndMCIDsFromPDSHashtable[cosPage] = new Dictionary<OPAQUE_64_BITS, Dictionary<int, bool>>();
                            _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm] = new Dictionary<int, bool>();
                        }
                        else if (!_pagesAndMCIDsFromPDSHashtable[cosPage].ContainsKey(containingStm))
                        {
                            _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm] = new Dictionary<int, bool>();
                        }
                        _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm][mcid] = true;
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Finish");
                        return true;
                    }
                }

                // The stream's StructParents integer picks the parent-tree array that holds this
                // stream's MCID entries.
                OPAQUE_64_BITS structParent = CosLayer.CosDictGet(containingStm, StructParents);
                int structParentValue = CosLayer.CosIntegerValue(structParent);
                // Starts as null so a failed lookup leaves nothing usable in result.
                OPAQUE_64_BITS result = CosNull;

                // If the structparent no longer exists, recreate it
                if (PDLayer.PDNumTreeGet(_parentTree, structParentValue, ref result) != 1 ||
                    CosLayer.CosObjGetType(result) != (int)Acrobat.Sdk.Enums.eCosType.CosArray)
                {
                    // A missing number, or a value that is not an array, is replaced by a new
                    // array.
                    Log(string.Format("Invalid entry for StructParents on page {0}, recreating array.", (pageNum + 1).ToString()), "Minor", "High");
                    // The new array is sized mcid + 1 so index mcid exists; for example, mcid 4
                    // gives five slots.
                    result = CosLayer.CosNewArray(_cosDoc, 0, mcid + 1);
                    PDLayer.PDNumTreePut(_parentTree, structParentValue, result);
                }
                // Since we didn't find an existing relationship for this mcid
                // in the parent tree and page dictionary, create one now

                Log(string.Format("No corresponding entry for MCID {0} on page {1}. Creating entry.", mcid, (pageNum + 1).ToString()), "Minor", "High");

                // The array slot and pageHash are both set to pdsElement so the two stay in step.
                CosLayer.CosArrayPut(result, mcid, pdsElement);
                pageHash[mcid] = pdsElement;
                // Mark the MCID as claimed the same way as in the matching path.
                if (!_pagesAndMCIDsFromPDSHashtable.ContainsKey(cosPage))
                {
                    _pagesAndMCIDsFromPDSHashtable[cosPage] = new Dictionary<OPAQUE_64_BITS, Dictionary<int, bool>>();
                    _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm] = new Dictionary<int, bool>();
                }
                else if (!_pagesAndMCIDsFromPDSHashtable[cosPage].ContainsKey(containingStm))
                {
                    _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm] = new Dictionary<int, bool>();
                }
                _pagesAndMCIDsFromPDSHashtable[cosPage][containingStm][mcid] = true;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Finish");
                return true;
            }
            else
            {
                // The page or stream was never recorded in _pagesAndIdsHashtable, so nothing can
                // be checked and nothing is changed.
                Log(string.Format("MCID {0} on page {1} does not exist.", mcid, (pageNum + 1).ToString()), "Minor", "High");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixMC", "Finish");
            return false;
        }

        /// <summary>
        /// Makes child's P entry point at parent, writing it only when the current value differs.
        /// Any exception from the Cos calls gives false; otherwise it returns true, also when
        /// nothing had to change.
        /// </summary>
        private bool ValidateAndFixParentEntry(OPAQUE_64_BITS child, OPAQUE_64_BITS parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixParentEntry", "Begin");
            try
            {
                OPAQUE_64_BITS p1 = CosLayer.CosDictGet(child, P);
                // Anything but 1 from CosObjEqual, including a missing P, counts as different.
                if (!(CosLayer.CosObjEqual(parent, p1) == 1))
                {
                    Log("Setting child PDS Element parent P value", "Debug", "Low");
                    CosLayer.CosDictPut(child, P, parent);
                }
            }
            catch
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixParentEntry", "Finish");
                return false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixParentEntry", "Finish");
            return true;
        }

        /// <summary>
        /// Appends one line to _logBuilder in the form [category],[priority],'message'; for
        /// example, Log("x", "Debug", "Low") adds [Debug],[Low],'x'.
        /// </summary>
        private void Log(string message, string category, string priority)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "Log", "Begin");
            _logBuilder.AppendLine("[" + category + "],[" + priority + "],'" + message + "'");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "Log", "Finish");
        }

        /// <summary>
        /// Maps standard display names to short codes; lookups use the default comparer, so keys
        /// must match exactly, including case and spacing.
        /// </summary>
        private static readonly Dictionary<string, string> _StandardsMap = new Dictionary<string, string>() {
                { "Section 508","S508"},
                { "PDF/UA","PDF_UA_1"},
                { "WCAG 2.0 AA","WCAG2_0"},
                { "OBNERIA","OBNERIA"},
                { "OBNERIA (2018 Regulations)","OBNERIA_2018"},
                { "WCAG 2.1 AA","WCAG2_1"},
                { "WCAG 2.2 AA","WCAG2_2"},
            };

        /// <summary>
        /// Static field set once from the tracker's GetInstance, which hands back the same shared
        /// object on each later call.
        /// </summary>
        private static CurrentActiveDocumentTracker activeDocumentTracker = CurrentActiveDocumentTracker.GetInstance();
    }

}
