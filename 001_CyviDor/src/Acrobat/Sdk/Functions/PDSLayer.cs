using System;
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Structs;
namespace CyviDor.Acrobat.Sdk.Functions
{
    /// <summary>
    /// This class holds P/Invoke bindings to the native library for structure-tree, style and
    /// host-encoding calls. Structure handles such as elements, tree roots, role and class maps,
    /// attribute objects and Cos objects are passed by value as OPAQUE_64_BITS. Out handles are
    /// passed by ref, so the caller supplies the storage. ASBool results are declared as ushort or
    /// UInt16, where zero means false. ASAtom values are declared as ushort.
    /// </summary>
    public static class PDSLayer
	{
        /// <summary>
        /// This binding returns a native pointer for the style's font, passed back as IntPtr
        /// without any managed wrapper.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDStyleGetFont_f")]
        public static extern IntPtr PDStyleGetFont(IntPtr obj);
        /// <summary>
        /// This binding returns the font size as an int, exactly as the native call reports it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDStyleGetFontSize_f")]
        public static extern int PDStyleGetFontSize(IntPtr obj);
        /// <summary>
        /// The native call fills the caller's PDColorValueRec, so the struct must be initialised
        /// and passed by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDStyleGetColor_f")]
        public static extern void PDStyleGetColor(IntPtr obj, ref PDColorValueRec color);

        //PD_EXPORT void PDSetHostEncoding(ASInt32 encoding, unsigned short* parseTable);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSetHostEncoding_f")]
        public static extern void PDSetHostEncoding(int encoding, IntPtr parseTable);


        //PD_EXPORT ASInt32 PDSTreeRootGetNumKids(PDSTreeRoot treeRoot);

        /// <summary>
        /// Return the number of top-level structure elements in the document's structure tree.
        /// </summary>
        /// <param name="treeRoot"></param>
        /// <returns></returns>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetNumKids_f")]
        public static extern int PDSTreeRootGetNumKids(OPAQUE_64_BITS treeRoot);
        //PD_EXPORT void PDSTreeRootGetKid(PDSTreeRoot treeRoot, ASInt32 index, PDSElement *kid);

        /// <summary>
        /// Return the kid (a PDSElement in an opaque container) at the specified index. 
        /// </summary>
        /// <param name="treeRoot"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetKid_f")]
        public static extern void PDSTreeRootGetKid(OPAQUE_64_BITS treeRoot, int index, ref OPAQUE_64_BITS kid);
        //PD_EXPORT ASBool PDSTreeRootGetRoleMap(PDSTreeRoot treeRoot, PDSRoleMap *roleMap);
        /// <summary>
        /// Retrieve the role map from a structure tree. 
        /// The role map is a dictionary that defines mappings from custom structure types used in a document's structure tree to standard structure types. (See Appendix E in the PDF Reference for a list of standard structure types.)
        /// </summary>
        /// <param name="treeRoot"></param>
        /// <returns>false 0 if the structure tree does not contain a role map; true not 0 otherwise.</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetRoleMap_f")]
        public static extern ushort PDSTreeRootGetRoleMap(OPAQUE_64_BITS treeRoot, ref OPAQUE_64_BITS roleMap);
        /// <summary>
        /// This binding returns a 16-bit ASBool: zero means the tree has no class map, and any
        /// other value means classMap was filled. Check the result before using classMap.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetClassMap_f")]
        public static extern ushort PDSTreeRootGetClassMap(OPAQUE_64_BITS treeRoot, ref OPAQUE_64_BITS classMap);
        
        /// <summary>
        /// return the first PDSElement in the structure tree with the specified ID. 
        /// </summary>
        /// <param name="treeRoot">The tree root.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="numChars">The number chars.</param>
        /// <param name="element">PDSElement result.</param>
        /// <returns>false if no PDSElement in the structure tree has the specified ID; true otherwise.</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetElementFromID_f")]
        public static extern ushort PDSTreeRootGetElementFromID(OPAQUE_64_BITS treeRoot, [In, MarshalAs(UnmanagedType.LPStr)]string id, int numChars, ref OPAQUE_64_BITS element);
        /// <summary>
        /// This overload binds the same native entry point as the string overload above. It takes a
        /// caller-built unmanaged buffer instead of a marshalled string, so key bytes are passed
        /// through unchanged. The caller allocates and frees that buffer and must keep it alive
        /// until the call returns. keyLen gives the byte count of the key, so the buffer need not
        /// end in a zero byte.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootGetElementFromID_f")]
        public static extern ushort PDSTreeRootGetElementFromID(OPAQUE_64_BITS theTree, IntPtr key, int keyLen, ref OPAQUE_64_BITS element);

        //PD_EXPORT ASUns16 PDSElementGetType(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetType_f")]
        public static extern ushort PDSElementGetType(OPAQUE_64_BITS element);
        // Retrieve the type of a structure element. Reserved for internal use. Use PDSatomToString to convert the atom into a string.
        //PD_EXPORT void PDSElementGetParent(PDSElement element, PDSElement *parent, ASBool *parentIsTreeRoot);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetParent_f")]
        public static extern void PDSElementGetParent(OPAQUE_64_BITS element, ref OPAQUE_64_BITS parent, ref ushort parentIsTreeRoot);
        //PD_EXPORT ASInt32 PDSElementGetTitle(PDSElement element, char *buffer);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetTitle_f")]
        public static extern int PDSElementGetTitle(OPAQUE_64_BITS element, // in 
                                                    IntPtr buffer); //out
        //PD_EXPORT ASInt32 PDSElementGetRevision(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetRevision_f")]
        public static extern int PDSElementGetRevision(OPAQUE_64_BITS element);
        //PD_EXPORT ASInt32 PDSElementGetNumAttrObjs(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetNumAttrObjs_f")]
        public static extern int PDSElementGetNumAttrObjs(OPAQUE_64_BITS element);
        //PD_EXPORT ASInt32 PDSElementGetAttrObj(PDSElement element, ASInt32 index, PDSAttributeObject *attrObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetAttrObj_f")]
        public static extern int PDSElementGetAttrObj(OPAQUE_64_BITS   element,                
                                                      int              index,                
                                                      ref OPAQUE_64_BITS   attrObj);
        //PD_EXPORT ASInt32 PDSElementGetNumClasses(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetNumClasses_f")]
        public static extern int PDSElementGetNumClasses(OPAQUE_64_BITS element);
        //PD_EXPORT ASInt32 PDSElementGetClass(PDSElement element, ASInt32 index, ASAtom *classAtom);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetClass_f")]
        public static extern int PDSElementGetClass(OPAQUE_64_BITS element,   // in 
                                                    int index,               // in 
                                                    ref ushort classAtom);
        //PD_EXPORT ASInt32 PDSElementGetAlt(PDSElement element, char *buffer);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetAlt_f")]
        public static extern int PDSElementGetAlt(OPAQUE_64_BITS element,   // in 
                                                  IntPtr buffer);            // out
        //PD_EXPORT ASInt32 PDSElementGetNumKids(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetNumKids_f")]
        public static extern int PDSElementGetNumKids(OPAQUE_64_BITS element);
        //PD_EXPORT ASUns16 PDSElementGetKid(PDSElement element, ASInt32 index, CosObj *cosObjKid, void **pointerKid, CosObj *cosPage);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetKid_f")]
        public static extern ushort PDSElementGetKid(OPAQUE_64_BITS  element,      // in 
                                                     int             index,          // in 
                                                     ref OPAQUE_64_BITS  cosObjKid,   // out
                                                     ref IntPtr      pointerKid,     // out
                                                     ref OPAQUE_64_BITS  cosPage);       // out
        //PD_EXPORT CosObj PDSElementGetFirstPage(PDSElement pdsElement, ASUns16 *firstKidType, CosObj *firstCosObjKidOnAPage, void **firstMCKidOnAPage);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetFirstPage_f")]
        public static extern OPAQUE_64_BITS PDSElementGetFirstPage(OPAQUE_64_BITS pdsElement,           // in
                                                             ref ushort firstKidType,                // out                        PDSE_Element,PDSE_Object, PDSE_Marked_Content
                                                             ref OPAQUE_64_BITS firstCosObjKidOnAPage,    // out
                                                             ref IntPtr     firstMCKidOnAPage);      // out

        //PD_EXPORT ASInt32 PDSElementGetID(PDSElement pdsElement, char *idBuf);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetID_f")]
        public static extern int PDSElementGetID(OPAQUE_64_BITS pdsElement,     // in 
                                                 IntPtr idBuf);                  // out
        //PD_EXPORT ASBool PDSElementGetStructTreeRoot(PDSElement element, PDSTreeRoot *treeRoot);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetStructTreeRoot_f")]
        public static extern ushort PDSElementGetStructTreeRoot(OPAQUE_64_BITS element, ref OPAQUE_64_BITS treeRoot);
        //PD_EXPORT ASBool PDSAttrObjGetOwner(PDSAttributeObject element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSAttrObjGetOwner_f")]
        public static extern ushort PDSAttrObjGetOwner(OPAQUE_64_BITS element);
        //PD_EXPORT void PDSMCGetParent(CosObj containingObj, void *mc, PDSElement *parent);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSMCGetParent_f")]
        public static extern void PDSMCGetParent(OPAQUE_64_BITS containingObj, // in 
                                                 IntPtr mc,                     // in 
                                                 ref OPAQUE_64_BITS parent);        // out
        //PD_EXPORT void PDSOBJGetParent(CosObj obj, PDSElement *parent);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSOBJGetParent_f")]
        public static extern void PDSOBJGetParent(OPAQUE_64_BITS obj, // in 
                                                 ref OPAQUE_64_BITS parent);        // out
        //PD_EXPORT ASBool PDSRoleMapGetDirectMap(PDSRoleMap roleMap, ASAtom type);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapGetDirectMap_f")]
        public static extern ushort PDSRoleMapGetDirectMap(OPAQUE_64_BITS roleMap, //in
                                                           ushort type);
        //PD_EXPORT ASBool PDSRoleMapDoesMap(PDSRoleMap roleMap, ASAtom src, ASAtom dst);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapDoesMap_f")]
        public static extern ushort PDSRoleMapDoesMap(OPAQUE_64_BITS roleMap, //in
                                                      ushort src, ushort dst);
        /// <summary>
        /// This binding returns how many attribute objects the class map holds for one class atom.
        /// Valid indexes for PDSClassMapGetAttrObj run from 0 to the returned count minus 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSClassMapGetNumAttrObjs_f")]
        public static extern int PDSClassMapGetNumAttrObjs(OPAQUE_64_BITS classMap,  // in 
                                                           ushort classAtom); // in
        /// <summary>
        /// This binding reads the attribute object at index for classAtom into attrObj. Take the
        /// index range from PDSClassMapGetNumAttrObjs for the same class map and atom.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSClassMapGetAttrObj_f")]
        public static extern void PDSClassMapGetAttrObj(OPAQUE_64_BITS classMap,  // in 
                                                        ushort classAtom,   // in 
                                                        int index,          // in 
                                                        ref OPAQUE_64_BITS attrObj );     // out
 
        //PD_EXPORT ASBool PDSElementGetKidEx(PDSElement element, ASInt32 index, CosObj *cosObjKid, ASInt32 *mcid, void **pointerKid, CosObj *cosPage);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetKidEx_f")]
        public static extern ushort PDSElementGetKidEx(OPAQUE_64_BITS element,       // in 
                                                       int  index,                   // in 
                                                       ref OPAQUE_64_BITS cosObjKid, // out 
                                                       ref int mcid,                 // out
                                                       ref IntPtr pointerKid,         // out
                                                       ref OPAQUE_64_BITS cosPage);  // out
        /// <summary>
        /// The DllImport attribute sits above the native signature comment, but it still applies to
        /// the extern declaration below it. The return value is the length reported by the native
        /// call. Callers pass an unmanaged buffer to receive the text; the name alone does not show
        /// whether a zero pointer is accepted for querying the size.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetActualText_f")]
        //PD_EXPORT ASInt32 PDSElementGetActualText(PDSElement element, char *buffer);
        public static extern int PDSElementGetActualText(OPAQUE_64_BITS element,    // in 
                                                 IntPtr buffer);                       // out
        //PD_EXPORT ASInt32 PDSElementGetLanguage(PDSElement element, char *buffer);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetLanguage_f")]
        public static extern int PDSElementGetLanguage(OPAQUE_64_BITS element,    // in 
                                                 IntPtr buffer);                       // out
        //PD_EXPORT ASBool PDSElementHasAlt(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementHasAlt_f")]
        public static extern UInt16 PDSElementHasAlt(OPAQUE_64_BITS element);
        //PD_EXPORT ASBool PDSElementHasActualText(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementHasActualText_f")]
        public static extern UInt16 PDSElementHasActualText(OPAQUE_64_BITS element);
        //PD_EXPORT ASBool PDSElementHasLanguage(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementHasLanguage_f")]
        public static extern UInt16 PDSElementHasLanguage(OPAQUE_64_BITS element);
        //PD_EXPORT ASBool PDSElementGetKidWithMCInfo(PDSElement element, ASInt32 index, CosObj *cosObjKid, 
        //                                           PDSMarkedContent *mcidInfo, void **pointerKid, CosObj *cosPage);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetKidWithMCInfo_f")]
        public static extern UInt16 PDSElementGetKidWithMCInfo(OPAQUE_64_BITS element,                     // in 
                                                       int  index,                       // in 
                                                       ref OPAQUE_64_BITS cosObjKid,     // out  
                                                       ref PDSMCInfo mcidInfo,           // out
                                                       ref IntPtr pointerKid,            // out
                                                       ref OPAQUE_64_BITS cosPage);      // out
        //PD_EXPORT void PDSMCGetInfo( CosObj containingObj, void* mc, PDSMCInfo* info);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSMCGetInfo_f")]
        public static extern void PDSMCGetInfo(OPAQUE_64_BITS containingObj,    // in 
                                                IntPtr mc,                            // in
                                                ref PDSMCInfo info);                   // out
        //PD_EXPORT ASBool PDSMCIDGetParent( int mcid, CosObj containingObj, PDSElement* parent);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSMCIDGetParent_f")]
        public static extern UInt16 PDSMCIDGetParent(int mcid, OPAQUE_64_BITS containingObj, ref OPAQUE_64_BITS parent);

        //PD_EXPORT void *PDSMCGetPDEContainer(void *mc);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSMCGetPDEContainer_f")]
        public static extern IntPtr PDSMCGetPDEContainer(IntPtr mc); // in

        //PD_EXPORT CosObj PDSElementGetCosObj(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDSElementGetCosObj(OPAQUE_64_BITS element); // in

        //PD_EXPORT CosObj PDSAttrObjGetCosObj(PDSAttributeObject attrObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSAttrObjGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDSAttrObjGetCosObj(OPAQUE_64_BITS attrObj); // opaque attrObj

        //PD_EXPORT void PDSTreeRootInsertKid(PDSTreeRoot treeRoot, PDSElement kid, ASInt32 insertAfter);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootInsertKid_f")]
        public static extern void PDSTreeRootInsertKid(OPAQUE_64_BITS treeRoot,  //opaque in 
                                                       OPAQUE_64_BITS kid,       //opaque in
                                                       int insertAfter);
        //PD_EXPORT void PDSTreeRootRemoveKid(PDSTreeRoot treeRoot, PDSElement kid);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootRemoveKid_f")]
        public static extern void PDSTreeRootRemoveKid(OPAQUE_64_BITS treeRoot,  //opaque in 
                                                        OPAQUE_64_BITS kid);      //opaque in

        //PD_EXPORT ASBool PDSTreeRootReplaceKid(PDSTreeRoot treeRoot, PDSElement oldKid, PDSElement newKid);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootReplaceKid_f")]
        public static extern void PDSTreeRootReplaceKid(OPAQUE_64_BITS treeRoot,  //opaque in 
                                                        OPAQUE_64_BITS oldKid,    //opaque in 
                                                        OPAQUE_64_BITS newKid);   //opaque in 
        //PD_EXPORT void PDSTreeRootCreateRoleMap(PDSTreeRoot treeRoot, PDSRoleMap *roleMap);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootCreateRoleMap_f")]
        public static extern void PDSTreeRootCreateRoleMap(OPAQUE_64_BITS treeRoot, //opaque in 
                                                           ref OPAQUE_64_BITS roleMap    //opaque out
                                                    );
        //PD_EXPORT void PDSTreeRootRemoveRoleMap(PDSTreeRoot treeRoot);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootRemoveRoleMap_f")]
        public static extern void PDSTreeRootRemoveRoleMap(OPAQUE_64_BITS treeRoot); //opaque in 
        //PD_EXPORT void PDSTreeRootCreateClassMap(PDSTreeRoot treeRoot, PDSClassMap *classMap);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootCreateClassMap_f")]
        public static extern void PDSTreeRootCreateClassMap(OPAQUE_64_BITS treeRoot,  //opaque in 
                                                            ref OPAQUE_64_BITS classMap);   //opaque out 

        //PD_EXPORT void PDSTreeRootRemoveClassMap(PDSTreeRoot treeRoot);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootRemoveClassMap_f")]
        public static extern void PDSTreeRootRemoveClassMap(OPAQUE_64_BITS treeRoot);

        //PD_EXPORT void PDSElementCreate(PDSElement element, PDDoc pdDoc );                                    
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementCreate_f")]
        public static extern void PDSElementCreate(IntPtr pdDoc, ref OPAQUE_64_BITS element);

        //PD_EXPORT void PDSElementSetType(PDSElement element, ASAtom type);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetType_f")]
        public static extern void PDSElementSetType(OPAQUE_64_BITS element, ushort type);
        //PD_EXPORT void PDSElementSetTitle(PDSElement element, char *buffer, ASInt32 nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetTitle_f", CharSet = CharSet.Ansi)]
        public static extern void PDSElementSetTitle(OPAQUE_64_BITS  element,         // in 
                                                    [In, MarshalAs(UnmanagedType.LPStr)]string buffer,                 // in 
                                                    int            nBytes);
        /// <summary>
        /// This overload binds the same entry point as the string overload above, but takes a raw
        /// unmanaged buffer. Bytes that would not survive an Ansi string conversion can be passed
        /// as they are. nBytes counts bytes, not characters. The caller allocates the buffer and
        /// must release it after the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetTitle_f")]
        public static extern void PDSElementSetTitle(OPAQUE_64_BITS element, IntPtr buffer, int nBytes);
        //PD_EXPORT void PDSElementIncrementRevision(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementIncrementRevision_f")]
        public static extern void PDSElementIncrementRevision(OPAQUE_64_BITS element);
        //PD_EXPORT void PDSElementAddAttrObj(PDSElement element, PDSAttributeObject attrObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementAddAttrObj_f")]
        public static extern void PDSElementAddAttrObj(OPAQUE_64_BITS element, OPAQUE_64_BITS attrObj);
        //PD_EXPORT void PDSElementRemoveAttrObj(PDSElement element, PDSAttributeObject attrObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveAttrObj_f")]
        public static extern void PDSElementRemoveAttrObj(OPAQUE_64_BITS element, OPAQUE_64_BITS attrObj);
        //PD_EXPORT void PDSElementRemoveAllAttrObjs(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveAllAttrObjs_f")]
        public static extern void PDSElementRemoveAllAttrObjs(OPAQUE_64_BITS element);

        //PD_EXPORT void PDSElementAddClass(PDSElement element, ASAtom classAtom);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementAddClass_f")]
        public static extern void PDSElementAddClass(OPAQUE_64_BITS element, ushort classAtom);
        //PD_EXPORT void PDSElementRemoveClass(PDSElement element, ASAtom classAtom);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveClass_f")]
        public static extern void PDSElementRemoveClass(OPAQUE_64_BITS element, ushort classAtom);
        //PD_EXPORT void PDSElementRemoveAllClasses(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveAllClasses_f")]
        public static extern void PDSElementRemoveAllClasses(OPAQUE_64_BITS element);
        //PD_EXPORT void PDSElementSetAlt(PDSElement element, char *buffer, ASInt32 nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetAlt_f", CharSet = CharSet.Ansi)]
        public static extern void PDSElementSetAlt(OPAQUE_64_BITS element,
                                                   [In, MarshalAs(UnmanagedType.LPStr)]string buffer,
                                                    int nBytes);
        /// <summary>
        /// This is a raw-buffer counterpart of the string overload of PDSElementSetAlt. The CharSet
        /// setting has no effect here because an IntPtr is passed as a plain pointer. nBytes must
        /// match the byte length the caller wrote into the buffer, and the caller owns and frees
        /// that memory.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetAlt_f", CharSet = CharSet.Ansi)]
        public static extern void PDSElementSetAlt(OPAQUE_64_BITS element,
                                                   IntPtr buffer,
                                                    int nBytes);
        //PD_EXPORT void PDSElementInsertKid(PDSElement element, PDSElement kid, ASInt32 insertAfter);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementInsertKid_f")]
        public static extern void PDSElementInsertKid(OPAQUE_64_BITS element, OPAQUE_64_BITS kid, int insertAfter);
        //PD_EXPORT ASBool PDSElementInsertMCAsKid(PDSElement element, CosObj cosPage, void* mc, ASInt32 insertAfter);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementInsertMCAsKid_f")]
        public static extern void PDSElementInsertMCAsKid(OPAQUE_64_BITS element, OPAQUE_64_BITS cosPage, IntPtr mc, int insertAfter);
        //PD_EXPORT void PDSElementInsertOBJAsKid(PDSElement element, CosObj  cosPage, CosObj obj, ASInt32 insertAfter);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementInsertOBJAsKid_f")]
        public static extern void PDSElementInsertOBJAsKid(OPAQUE_64_BITS element, OPAQUE_64_BITS cosPage, OPAQUE_64_BITS obj, int insertAfter);
        //PD_EXPORT void PDSElementRemoveKid(PDSElement element, PDSElement kid);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveKid_f")]
        public static extern void PDSElementRemoveKid(OPAQUE_64_BITS element,  //opaque in 
                                                         OPAQUE_64_BITS kid);   //opaque in
        //PD_EXPORT void PDSElementRemoveKidMC(PDSElement element, CosObj cosPage, void* mc);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveKidMC_f")]
        public static extern void PDSElementRemoveKidMC(OPAQUE_64_BITS element,  //opaque in 
                                                            OPAQUE_64_BITS cosPage,   //opaque in 
                                                            IntPtr mc);
        //PD_EXPORT ASBool PDSElementReplaceKid(PDSElement element, PDSElement oldKid, PDSElement newKid);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementReplaceKid_f")]
        public static extern void PDSElementReplaceKid(OPAQUE_64_BITS element, //opaque in 
                                                        OPAQUE_64_BITS oldKid,   //opaque in 
                                                        OPAQUE_64_BITS newKid);  //opaque in
        //PD_EXPORT ASBool PDSElementReplaceKidMC(PDSElement element, CosObj oldCosPage, void* oldMC, CosObj newCosPage, void* newMC);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementReplaceKidMC_f")]
        public static extern void PDSElementReplaceKidMC(OPAQUE_64_BITS element, //opaque in 
                                                        OPAQUE_64_BITS oldCosPage,  //opaque in    
                                                        IntPtr oldMC,                     //in
                                                        OPAQUE_64_BITS newCosPage,  //opaque in
                                                        IntPtr newMC) ;                  //in

        //PD_EXPORT ASBool PDSElementReplaceKidOBJ(PDSElement element, CosObj oldObj, CosObj newObj, CosObj newPage);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementReplaceKidOBJ_f")]
        public static extern void PDSElementReplaceKidOBJ(OPAQUE_64_BITS element,  //opaque in 
                                                            OPAQUE_64_BITS oldObj,    //opaque in 
                                                            OPAQUE_64_BITS newObj,    //opaque in 
                                                            OPAQUE_64_BITS newPage);  //opaque in
        //PD_EXPORT void PDSElementSetID(PDSElement element, char *buffer, ASInt32 nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetID_f")]
        public static extern void PDSElementSetID(OPAQUE_64_BITS element, //opaque in 
                                                [In, MarshalAs(UnmanagedType.LPStr)]string buffer, 
                                                int nBytes);
        /// <summary>
        /// This is a raw-buffer overload of PDSElementSetID that binds the same native export as
        /// the string form. It suits IDs whose bytes are not plain Ansi text. nBytes is a byte
        /// count, and the buffer stays owned by the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetID_f")]
        public static extern void PDSElementSetID(OPAQUE_64_BITS element, 
                                                IntPtr buffer, 
                                                int nBytes);
        //PD_EXPORT void PDSElementClearID(PDSElement element);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementClearID_f")]
        public static extern void PDSElementClearID(OPAQUE_64_BITS element); //opaque in
        //PD_EXPORT void PDSAttrObjCreate(PDSAttributeObject attrObj, PDDoc pdDoc, ASAtom owner, ASBool indirect);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSAttrObjCreate_f")]
        public static extern void PDSAttrObjCreate(IntPtr pdDoc, //in 
                                                    ushort owner, //in
                                                    ushort indirect, // in
                                                    ref OPAQUE_64_BITS attrObj);           //out
        //PD_EXPORT void PDSAttrObjCreateFromStream(PDSAttributeObject attrObj, ASAtom owner, CosObj cosStreamObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSAttrObjCreateFromStream_f")]
        public static extern void PDSAttrObjCreateFromStream(ushort owner, // in 
                                                              OPAQUE_64_BITS cosStreamObj, //in
                                                              ref OPAQUE_64_BITS attrObj);  // out 
        //PD_EXPORT void PDSRoleMapMap(PDSRoleMap roleMap, ASAtom src, ASAtom dst);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapMap_f")]
        public static extern void PDSRoleMapMap(OPAQUE_64_BITS roleMap, ushort src, ushort dst);
        //PD_EXPORT void PDSRoleMapUnMapSrc(PDSRoleMap roleMap, ASAtom src, ASBool fixupOthers);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapUnMapSrc_f")]
        public static extern void PDSRoleMapUnMapSrc(OPAQUE_64_BITS roleMap, ushort src, ushort fixupOthers);
        //PD_EXPORT void PDSRoleMapUnMapDst(PDSRoleMap roleMap, ASAtom dst);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapUnMapDst_f")]
        public static extern void PDSRoleMapUnMapDst(OPAQUE_64_BITS roleMap, ushort dst);
        //PD_EXPORT void PDSRoleMapCopy(PDSRoleMap srcRoleMap, PDSTreeRoot dstTreeRoot, PDSRoleMap *dstRoleMap);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSRoleMapCopy_f")]
        public static extern void PDSRoleMapCopy(OPAQUE_64_BITS srcRoleMap, OPAQUE_64_BITS dstTreeRoot, ref OPAQUE_64_BITS dstRoleMap);
        //PD_EXPORT void PDSClassMapAddAttrObj(PDSClassMap classMap, ASAtom classAtom, PDSAttributeObject attrObj);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSClassMapAddAttrObj_f")]
        public static extern void PDSClassMapAddAttrObj(OPAQUE_64_BITS classMap, ushort classAtom, OPAQUE_64_BITS attrObj); //opaque in 

        /// <summary>
        /// As with the declaration above, the attribute is placed before the signature comment and
        /// still binds to the following extern. classAtom is a 16-bit atom, so it is passed as
        /// ushort to match ASAtom.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSClassMapRemoveClass_f")]
        //PD_EXPORT void PDSClassMapRemoveClass(PDSClassMap classMap, ASAtom classAtom);
        public static extern void PDSClassMapRemoveClass(OPAQUE_64_BITS classMap, ushort classAtom);
        
        /// <summary>
        /// This binding removes one attribute object from the given class entry. The classAtom and
        /// attrObj values must refer to the same class map that is passed in.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSClassMapRemoveAttrObj_f")]
        //PD_EXPORT void PDSClassMapRemoveAttrObj(PDSClassMap classMap, ASAtom classAtom, PDSAttributeObject attrObj);
        public static extern void PDSClassMapRemoveAttrObj(OPAQUE_64_BITS classMap, ushort classAtom, OPAQUE_64_BITS attrObj);
        
        // PD_EXPORT void PDSElementSetActualText(PDSElement element, char *buffer, ASInt32 nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetActualText_f", CharSet = CharSet.Ansi)]
        public static extern void PDSElementSetActualText(OPAQUE_64_BITS element, //in 
                                                            [In, MarshalAs(UnmanagedType.LPStr)]string buffer,  //in
                                                             int nBytes);  //in 
        /// <summary>
        /// This is a raw-buffer overload of PDSElementSetActualText. Because the pointer is passed
        /// as it is, the CharSet setting does not apply. nBytes must equal the number of bytes
        /// prepared in the buffer. For example, a buffer holding 6 bytes is passed with nBytes set
        /// to 6, with no trailing zero counted.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetActualText_f", CharSet = CharSet.Ansi)]
        public static extern void PDSElementSetActualText(OPAQUE_64_BITS element, //in 
                                                            IntPtr buffer,  //in
                                                             int nBytes);  //in 
        //PD_EXPORT void PDSElementSetLanguage(PDSElement element, char *buffer, ASInt32 nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetLanguage_f", CharSet=CharSet.Ansi)]
        public static extern void PDSElementSetLanguage(OPAQUE_64_BITS element, //in 
                                                        [In, MarshalAs(UnmanagedType.LPStr)]string buffer,  //in
                                                         int nBytes);  //in 
        /// <summary>
        /// This is a raw-buffer overload of PDSElementSetLanguage that binds the same export as the
        /// string form above. nBytes counts bytes, and the caller keeps ownership of the buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementSetLanguage_f")]
        public static extern void PDSElementSetLanguage(OPAQUE_64_BITS element, //in 
                                                        IntPtr buffer,  //in
                                                         int nBytes);  //in 
        //PD_EXPORT void PDSElementRemoveKidOBJ(PDSElement element, CosObj kid);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementRemoveKidOBJ_f")]
        public static extern void PDSElementRemoveKidOBJ(OPAQUE_64_BITS element,  //opaque in 
                                                            OPAQUE_64_BITS kid);   //opaque in

        //PD_EXPORT ASBool PDSElementInsertMCAsKidEx(PDSElement element, CosObj cosPage, void* mc, ASInt32 insertAfter, CosObj cosStream, CosObj streamOwner);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementInsertMCAsKidEx_f")]
        public static extern void PDSElementInsertMCAsKidEx(OPAQUE_64_BITS element, OPAQUE_64_BITS cosPage, IntPtr mc, int insertAfter, OPAQUE_64_BITS cosStream, OPAQUE_64_BITS streamOwner); //opaque in 
        
        //PD_EXPORT ASBool PDSElementInsertStmMCAsKid(PDSElement element, CosObj cosPage, CosObj containingStm, CosObj stmOwner, void* mc, ASInt32 insertAfter);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSElementInsertStmMCAsKid_f")]
        public static extern void PDSElementInsertStmMCAsKid(OPAQUE_64_BITS element, //opaque in 
                                                              OPAQUE_64_BITS cosPage, //opaque in 
                                                              OPAQUE_64_BITS containingStm, //opaque in 
                                                              OPAQUE_64_BITS stmOwner, //opaque in 
                                                              IntPtr mc, 
                                                              int insertAfter);
        //PD_EXPORT ASBool PDSTreeRootReplaceStreamRef(PDSTreeRoot treeRoot, CosObj oldStream, CosObj newStream);
        [DllImport("CommonLookGA.api", EntryPoint = "PDSTreeRootReplaceStreamRef_f")]
        public static extern void PDSTreeRootReplaceStreamRef(OPAQUE_64_BITS treeRoot, //opaque in 
                                                              OPAQUE_64_BITS oldStream, //opaque in 
                                                              OPAQUE_64_BITS newStream); //opaque in 
    }
}
