using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Functions
{
    /// <summary>
    /// Thin P/Invoke bindings with no managed wrapping. Object handles travel by value as
    /// OPAQUE_64_BITS, and documents travel as raw IntPtr. No CallingConvention is set, so the
    /// platform default applies, and every native entry must match it. A UInt16 in or out is a
    /// boolean flag: zero is false and any other value is true.
    /// </summary>
    public static class CosLayer
    {
        /// <summary>Cos object type codes as CosObjGetType returns them (the eCosType values).</summary>
        public const int NULL = (int)Enums.eCosType.CosNull, INTEGER = (int)Enums.eCosType.CosInteger, FIXED = (int)Enums.eCosType.CosFixed,
            NAME = (int)Enums.eCosType.CosName, DICT = (int)Enums.eCosType.CosDict, ARRAY = (int)Enums.eCosType.CosArray;

        //Comparison and General Interrogation
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjEqual_f")]
        public static extern UInt16 CosObjEqual(OPAQUE_64_BITS obj1, OPAQUE_64_BITS obj2);

        /// <summary>
        /// Returns the type as a raw Int32 code.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetType_f")]
        public static extern Int32 CosObjGetType(OPAQUE_64_BITS obj);

        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjIsIndirect_f")]
        public static extern UInt16 CosObjIsIndirect(OPAQUE_64_BITS obj);

        //Enumeration
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjEnum_f")]
        public static extern UInt16 CosObjEnum(OPAQUE_64_BITS obj, CosObjEnumProc proc, IntPtr clientData);

        /// <summary>
        /// Same callback lifetime rule as CosObjEnum.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjEnumFunction_f")]
        public static extern UInt16 CosObjEnumFunction(OPAQUE_64_BITS obj, CosObjEnumProc proc, IntPtr clientData);

        /// <summary>
        /// Returns the owning document as a raw IntPtr, the same handle form the document functions
        /// take.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetDoc_f")]
        public static extern IntPtr CosObjGetDoc(OPAQUE_64_BITS obj);

        // Construction
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewNull_f")]
        public static extern OPAQUE_64_BITS CosNewNull();

        /// <summary>
        /// dP is the owning document, and indirect is a flag. The same pair opens every CosNew
        /// constructor.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewInteger_f")]
        public static extern OPAQUE_64_BITS CosNewInteger(IntPtr dP, UInt16 indirect, Int32 value);

        /// <summary>
        /// value is an Int32 in the library's fixed-point form, not an ordinary integer.
        /// CosFixedValue returns the same form.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewFixed_f")]
        public static extern OPAQUE_64_BITS CosNewFixed(IntPtr dP, UInt16 indirect, Int32 value);

        /// <summary>
        /// Both indirect and value are UInt16 flags.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewBoolean_f")]
        public static extern OPAQUE_64_BITS CosNewBoolean(IntPtr dP, UInt16 indirect, UInt16 value);

        /// <summary>
        /// A name is a UInt16 atom, not text. Obtain the atom before building the name.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewName_f")]
        public static extern OPAQUE_64_BITS CosNewName(IntPtr dP, UInt16 indirect, UInt16 name);

        /// <summary>
        /// The text arrives as an unmanaged pointer plus a byte count, not a .NET string. The
        /// caller must supply unmanaged or pinned bytes that hold exactly nBytes, already encoded.
        /// A char count is not a byte count once the text is encoded.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewString_f")]
        public static extern OPAQUE_64_BITS CosNewString(IntPtr dP, UInt16 indirect, IntPtr str, Int32 nBytes);

        /// <summary>
        /// nElements is passed as an Int32 count.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewArray_f")]
        public static extern OPAQUE_64_BITS CosNewArray(IntPtr dP, UInt16 indirect, Int32 nElements);

        /// <summary>
        /// nEntries is passed as an Int32 count.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewDict_f")]
        public static extern OPAQUE_64_BITS CosNewDict(IntPtr dP, UInt16 indirect, Int32 nEntries);

        /// <summary>
        /// stm is an already opened native stream handle, and decodeLength is an Int32.
        /// attributesDict and encodeParms are object handles passed by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewStream_f")]
        public static extern OPAQUE_64_BITS CosNewStream(
            IntPtr dP,
            UInt16 indirect,
            IntPtr stm,
            Int32 stmStartPos,
            UInt16 stmDataIsDecoded,
            OPAQUE_64_BITS attributesDict,
            OPAQUE_64_BITS encodeParms,
            Int32 decodeLength);

        // Destruction
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjDestroy_f")]
        public static extern void CosObjDestroy(OPAQUE_64_BITS obj);

        // Acquisition
        [DllImport("CommonLookGA.api", EntryPoint = "CosIntegerValue_f")]
        public static extern Int32 CosIntegerValue(OPAQUE_64_BITS obj);

        /// <summary>
        /// Returns the fixed-point Int32 as stored. Do not read it as a plain integer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosFixedValue_f")]
        public static extern Int32 CosFixedValue(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "CosBooleanValue_f")]
        public static extern UInt16 CosBooleanValue(OPAQUE_64_BITS obj);

        /// <summary>
        /// Returns the same UInt16 atom form that CosNewName takes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNameValue_f")]
        public static extern UInt16 CosNameValue(OPAQUE_64_BITS obj);

        /// <summary>
        /// The returned pointer addresses native memory, and nBytes receives its length. Read
        /// exactly nBytes with Marshal.Copy rather than a marshaling helper that stops at a
        /// terminator, because string bytes may contain zeros. Copy the bytes out before the object
        /// changes or is destroyed.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStringValue_f")]
        public static extern IntPtr CosStringValue(OPAQUE_64_BITS obj, ref Int32 nBytes);

        // - Dict ---
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictGet_f")]
        public static extern OPAQUE_64_BITS CosDictGet(OPAQUE_64_BITS dict, UInt16 key);

        /// <summary>
        /// The key is an atom here. Use CosDictPutKey when the key is a name object.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictPut_f")]
        public static extern void CosDictPut(OPAQUE_64_BITS dict, UInt16 key, OPAQUE_64_BITS val);

        /// <summary>
        /// The key is an object handle, not an atom.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictPutKey_f")]
        public static extern void CosDictPutKey(OPAQUE_64_BITS dict, OPAQUE_64_BITS key, OPAQUE_64_BITS val);

        // Don't try to remove known keys (use CosDictPut and COS will do the right thing)
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictRemove_f")]
        public static extern void CosDictRemove(OPAQUE_64_BITS dict, UInt16 key);

        [DllImport("CommonLookGA.api", EntryPoint = "CosDictKnown_f")]
        public static extern UInt16 CosDictKnown(OPAQUE_64_BITS dict, UInt16 key);

        // - Array ---
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayGet_f")]
        public static extern OPAQUE_64_BITS CosArrayGet(OPAQUE_64_BITS array, Int32 index);

        /// <summary>
        /// Element positions are Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayPut_f")]
        public static extern void CosArrayPut(OPAQUE_64_BITS array, Int32 index, OPAQUE_64_BITS obj);

        /// <summary>
        /// pos is an Int32 position.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayInsert_f")]
        public static extern void CosArrayInsert(OPAQUE_64_BITS array, Int32 pos, OPAQUE_64_BITS obj);

        /// <summary>
        /// Removes by object handle. To remove by index, use CosArrayRemoveNth.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayRemove_f")]
        public static extern void CosArrayRemove(OPAQUE_64_BITS array, OPAQUE_64_BITS obj);

        /// <summary>
        /// Returns the length as an Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayLength_f")]
        public static extern Int32 CosArrayLength(OPAQUE_64_BITS array);

        // - Stream ---
        [DllImport("CommonLookGA.api", EntryPoint = "CosStreamLength_f")]
        public static extern Int32 CosStreamLength(OPAQUE_64_BITS stream);

        /// <summary>
        /// Returns the stream's dictionary as an object handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStreamDict_f")]
        public static extern OPAQUE_64_BITS CosStreamDict(OPAQUE_64_BITS stream);

        // Stream data access
        [DllImport("CommonLookGA.api", EntryPoint = "CosStreamOpenStm_f")]
        public static extern IntPtr CosStreamOpenStm(OPAQUE_64_BITS stream, Int16 mode);

        /// <summary>
        /// Returns the position as an Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStreamPos_f")]
        public static extern Int32 CosStreamPos(OPAQUE_64_BITS stream);

        // - Document ---
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocGetRoot_f")]
        public static extern OPAQUE_64_BITS CosDocGetRoot(IntPtr dP);

        /// <summary>
        /// Takes the document as an IntPtr, like CosDocGetRoot.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocGetInfoDict_f")]
        public static extern OPAQUE_64_BITS CosDocGetInfoDict(IntPtr dP);

        /// <summary>
        /// Allows to use the decryption mechanism without having to create 
        /// a CosDoc
        /// </summary>
        /// <param name="src">Input data</param>
        /// <param name="len">Input data size in bytes</param>
        /// <param name="dst">Decrypted data (pre-allocated by caller)</param>
        /// <param name="cryptData">encryption dictionary data</param>
        ///<param name="cryptDataLen">encryption dictionary data length in bytes</param>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDecryptData_f")]        
        public static extern void CosDecryptData(IntPtr src, Int32 len, IntPtr dst, IntPtr cryptData, Int32 cryptDataLen);

        /// <summary>
        /// Allows to use the encryption mechanism without having to create 
        /// a CosDoc
        /// </summary>
        /// <param name="src">Input data</param>
        /// <param name="len">Input data size in bytes</param>
        /// <param name="dst">Encrypted data (pre-allocated by caller)</param>
        /// <param name="cryptData">encryption dictionary data</param>
        ///<param name="cryptDataLen">encryption dictionary data length in bytes</param>
        [DllImport("CommonLookGA.api", EntryPoint = "CosEncryptData_f")]
        public static extern void CosEncryptData(IntPtr src, Int32 len, IntPtr dst, IntPtr cryptData, Int32 cryptDataLen);

        /// <summary>
        /// Allows the user to open a PDF file as input stream and control other 
        /// open flags for the CosDoc.
        /// </summary>
        /// <param name="_params">Input parameters </param>
        /// <returns>CosDoc object ref</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocOpenWithParams_f")]
        public static extern IntPtr CosDocOpenWithParams(ref CosDocOpenParamsRec _params);

        /// <summary>
        /// Close a Document object 
        /// </summary>
        /// <param name="cosDoc">Object to close</param>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocClose_f")]
        public static extern void CosDocClose(IntPtr cosDoc);

        /// <summary>
        /// Create a new PDF document 
        /// </summary>
        /// <param name="createFlags">Parameters for creating PDF document</param>
        /// <returns>new CosDoc</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocCreate_f")]
        public static extern IntPtr CosDocCreate(UInt32 createFlags);

        /// <summary>
        /// Writes a new, edited, or repaired PDF file.  Writes the CosDoc to the given 
        /// FSpec location as a PDF file.
        /// 
        /// The save mode SAVEINCREMENTAL ignores saveFlags and saveParams and writes just 
        /// the changes to the original file (like the "Save" menu command in Acrobat).
        /// </summary>
        /// <param name="cosDoc">Handle of document to save as a file</param>
        /// <param name="asFile">Where to save it as a file</param>
        /// <param name="saveFlags">(see PDFEDSAVE.h for flags)</param>
        /// <param name="saveParams">(see PDFEDSAVE.h for params)</param>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocSaveToFile_f")]
        public static extern void CosDocSaveToFile(IntPtr cosDoc, IntPtr asFile, UInt32 saveFlags, ref CosDocSaveParamsRec saveParams);

        /// <summary>
        /// The conditional save inside PDEDocSave() checks this setting prior to 
        /// writing out the PDF. By default, the CosDoc dirty flag is set to FALSE by CosDocCreate 
        /// for a newly created (CosNewPDDoc) PDF (not read in from a file).  The CosDoc dirty 
        /// flag is set to true by CosDocOpen for an existing file read in.<P>  
        /// 
        /// A CosDoc (or PDDoc) dirty flag is also set by the AcroSDK automatically whenever
        /// any of its modifier APIs is called.  Developers do not have to set the CosDoc dirty 
        /// flag manually after each modification; however, there are some cases (in buggy 
        /// plug-ins, or non-modifier typed APIs that modify cos objects) in which the 
        /// automatic CosDoc dirty flag setting mechanism will fail and the developer will 
        /// have to set the flag manually.<P>
        /// 
        /// Developers should always try to call PDEDocSaveWithParams or CosDocSaveWithParams 
        /// with the appropriate save flags rather than manually setting the dirty flag off.
        /// <P>
        /// Use EXTREME care when manually setting the dirty flag to false. 
        ///
        /// Put the code in the form:
        ///
        ///    if (CosDocIsDirty(document))  // Assert if document is dirty!
        ///        CosDocSetDirty(document, false);
        ///
        ///        code that modifies the CosDoc in ways that the automatic mechanism fails on
        ///
        ///    CosDocSetDirty(document, true);
        ///
        /// Failure to leave the CosDoc dirty flag set correctly may result in data loss 
        /// per PDEDocSaveToFile, since he save modes are dependent on the dirty flag state.
        /// </summary>
        /// <param name="cosDoc">The document to set dirty</param>
        /// <param name="isDirty">New dirty state of the document (usually TRUE)</param>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocSetDirty_f")]
        public static extern void CosDocSetDirty(IntPtr cosDoc, UInt16 isDirty);

        /// <summary>
        /// Retrieves the indirect object number for a COS object. Returns 0 if the object 
        /// is a direct object.
        /// </summary>
        /// <param name="obj">CosObject</param>
        /// <returns>The indirect number of the parameter. Returns 0 if the object is 
        /// direct and not indirect.</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetID_f")]
        public static extern UInt32 CosObjGetID(OPAQUE_64_BITS obj);

        /// <summary>
        /// Retrieves the generation number for a COS object.
        /// Returns PD_INVALID_GENNUM_OR_REFNUM for the main file and 1001–65535 for updates.
        /// </summary>
        /// <param name="obj">CosObject</param>
        /// <returns>The generation number, range of the function from 0-65535, or special 
        /// case 65536 (PD_INVALID_GENNUM_OR_REFNUM) if the parameter is a direct object or 
        /// 1001+ for updates. Does nothing to the parameter.</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetGeneration_f")]
        public static extern UInt16 CosObjGetGeneration(OPAQUE_64_BITS obj);

        /// <summary>
        /// Retrieves an indirect object from a CosDoc's global cross-reference table using 
        /// the object number.
        /// </summary>
        /// <param name="dP">The specified document </param>
        /// <param name="objNum">Specified object number</param>
        /// <returns>The COS object belonging to the given PDF file. This object must be 
        /// parsed (object in the file to parse access) to be used. Returns a CosNull object 
        /// when the number is not in the xref table.</returns>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocGetObjByID_f")]
        public static extern OPAQUE_64_BITS CosDocGetObjByID(IntPtr dP, UInt32 objNum);
        /// <summary>
        /// Shares its signature with CosDocSaveToFile. saveParams is passed by ref, so the struct
        /// layout must match the native record exactly.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocSaveWithParams_f")]
        public static extern void CosDocSaveWithParams(IntPtr cosDoc, IntPtr asFile, UInt32 saveFlags, ref CosDocSaveParamsRec saveParams);
        /// <summary>
        /// The callback delegate must stay referenced until this call returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocEnumEOFs_f")]
        public static extern UInt16 CosDocEnumEOFs(IntPtr cosDoc, CosDocEnumEOFsProc proc, IntPtr clientData);
        /// <summary>
        /// setHex is a flag, and the result is a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStringSetHexFlag_f")]
        public static extern UInt16 CosStringSetHexFlag(OPAQUE_64_BITS cosObj, UInt16 setHex);
        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStringGetHexFlag_f")]
        public static extern UInt16 CosStringGetHexFlag(OPAQUE_64_BITS cosObj);
        /// <summary>
        /// Returns an unsigned 32-bit hash of the object.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjHash_f")]
        public static extern UInt32 CosObjHash(OPAQUE_64_BITS obj);
        /// <summary>
        /// destDoc is the target document, and copyIndirect is a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCopy_f")]
        public static extern OPAQUE_64_BITS CosObjCopy(OPAQUE_64_BITS srcObj, IntPtr destDoc, UInt16 copyIndirect);
        /// <summary>
        /// Removes by index, unlike CosArrayRemove, which matches a handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosArrayRemoveNth_f")]
        public static extern void CosArrayRemoveNth(OPAQUE_64_BITS array, Int32 pos);
        /// <summary>
        /// Walks the document's indirect objects through the callback. The delegate must stay alive
        /// for the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocEnumIndirect_f")]
        public static extern UInt16 CosDocEnumIndirect(IntPtr dP, CosObjEnumProc proc, IntPtr clientData);
        /// <summary>
        /// The returned version is the value to pass as cryptVersion below.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosCryptGetVersion_f")]
        public static extern Int32 CosCryptGetVersion();
        /// <summary>
        /// Both key-size queries take the version returned by CosCryptGetVersion.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDecryptGetMaxKeyBytes_f")]
        public static extern Int32 CosDecryptGetMaxKeyBytes(Int32 cryptVersion);
        /// <summary>
        /// Same input as CosDecryptGetMaxKeyBytes, but for encryption.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosEncryptGetMaxKeyBytes_f")]
        public static extern Int32 CosEncryptGetMaxKeyBytes(Int32 cryptVersion);
        /// <summary>
        /// Like CosStringValue, the length comes back through nBytes. The returned pointer is
        /// separate native memory that the caller handles.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosCopyStringValue_f")]
        public static extern IntPtr CosCopyStringValue(OPAQUE_64_BITS obj, ref Int32 nBytes);
        /// <summary>
        /// The caller owns the buffer, and bufferSize is its size in bytes. After the call, nBytes
        /// holds the length the native side reports. Read no more than the smaller of nBytes and
        /// bufferSize from the buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosStringValueSafe_f")]
        public static extern IntPtr CosStringValueSafe(OPAQUE_64_BITS obj, IntPtr buffer, Int32 bufferSize, ref Int32 nBytes);
        /// <summary>
        /// All four out values come back through ref. The two IntPtr values point at native bytes,
        /// and their lengths are instIDLength and permIDLength. The UInt16 result is a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocGetID_f")]
        public static extern UInt16 CosDocGetID(IntPtr dP, ref IntPtr pInstanceID, ref IntPtr pPermaID, ref Int32 instIDLength, ref Int32 permIDLength);
        /// <summary>
        /// Returns a signed Int32 ordering, where CosObjEqual returns only a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCmp_f")]
        public static extern Int32 CosObjCmp(OPAQUE_64_BITS obj1, OPAQUE_64_BITS obj2);
        /// <summary>
        /// maxMemory is an Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosSetMaxDocStorage_f")]
        public static extern void CosSetMaxDocStorage(Int32 maxMemory);
        /// <summary>
        /// byteRanges is marshaled as a reference to one Int32, so pass the first element of an
        /// array by ref. That pins the array for the call. numEntries must describe that array, and
        /// the native side reads past the first element.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocObjIsWithinRange_f")]
        public static extern UInt16 CosDocObjIsWithinRange(OPAQUE_64_BITS obj, ref Int32 byteRanges, Int32 numEntries);
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjIsCompressed_f")]
        public static extern UInt16 CosObjIsCompressed(OPAQUE_64_BITS obj);
        /// <summary>
        /// dP is the document that the new collection belongs to.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosNewObjCollection_f")]
        public static extern OPAQUE_64_BITS CosNewObjCollection(IntPtr dP);
        /// <summary>
        /// Test a collection returned by CosObjGetCollection with this flag before using it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCollectionIsNull_f")]
        public static extern UInt16 CosObjCollectionIsNull(OPAQUE_64_BITS coll);
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetCollection_f")]
        public static extern OPAQUE_64_BITS CosObjGetCollection(OPAQUE_64_BITS obj);
        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjAddToCollection_f")]
        public static extern UInt16 CosObjAddToCollection(OPAQUE_64_BITS coll, OPAQUE_64_BITS item);
        /// <summary>
        /// Takes the member object, not the collection.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjRemoveFromCollection_f")]
        public static extern void CosObjRemoveFromCollection(OPAQUE_64_BITS obj);
        /// <summary>
        /// compressible is a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjSetCompressibility_f")]
        public static extern void CosObjSetCompressibility(OPAQUE_64_BITS obj, UInt16 compressible);
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjGetCompressibility_f")]
        public static extern UInt16 CosObjGetCompressibility(OPAQUE_64_BITS obj);
        /// <summary>
        /// Returns the count as an unsigned 32-bit value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCollectionSize_f")]
        public static extern UInt32 CosObjCollectionSize(OPAQUE_64_BITS coll);
        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCollectionEqual_f")]
        public static extern UInt16 CosObjCollectionEqual(OPAQUE_64_BITS c1, OPAQUE_64_BITS c2);
        /// <summary>
        /// The callback delegate must stay alive for the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjCollectionEnum_f")]
        public static extern UInt16 CosObjCollectionEnum(OPAQUE_64_BITS coll, CosObjEnumProc proc, IntPtr clientData);
        /// <summary>
        /// obj is passed by ref because the handle may be rewritten in place. Keep using the
        /// variable after the call, not an earlier copy of the handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosObjRefreshAfterLinearizedSave_f")]
        public static extern void CosObjRefreshAfterLinearizedSave(ref OPAQUE_64_BITS obj, IntPtr doc);
        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocHasFullCompression_f")]
        public static extern UInt16 CosDocHasFullCompression(IntPtr doc);
        /// <summary>
        /// Returns a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDocHasPartialCompression_f")]
        public static extern UInt16 CosDocHasPartialCompression(IntPtr doc);
        /// <summary>
        /// The text comes back through the ref IntPtr. The UInt16 result is a flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictGetXAPMetadata_f")]
        public static extern UInt16 CosDictGetXAPMetadata(OPAQUE_64_BITS obj, ref IntPtr metadataASText);
        /// <summary>
        /// The metadata is passed as a native text handle, not a managed string.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "CosDictSetXAPMetadata_f")]
        public static extern void CosDictSetXAPMetadata(OPAQUE_64_BITS obj, IntPtr metadataASText);
    }

}
