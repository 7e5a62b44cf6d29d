/*
 * Declares managed delegate types whose signatures mirror native callbacks, so a managed method
 * can be turned into a function pointer (for example with Marshal.GetFunctionPointerForDelegate)
 * and called from native code. None carries UnmanagedFunctionPointer, so the marshaler uses the
 * platform default convention, Winapi, which is stdcall on 32-bit Windows. Each delegate instance
 * handed out must stay reachable while native code can still call it, because the garbage
 * collector cannot see the native copy of the pointer. Widths are part of the contract: short and
 * ushort are 16-bit, int and uint 32-bit, ulong 64-bit, IntPtr pointer-sized, and changing one,
 * say ushort to bool (a 4-byte BOOL by default), breaks the frame the native caller builds.
 */
namespace CyviDor.Acrobat.Sdk.Callbacks
{
	using System;
	using System.Runtime.InteropServices;
	using CyviDor.Acrobat.Sdk.Enums;
	using CyviDor.Acrobat.Sdk.Structs;

	/// <summary>
	/// The offset and length are 32-bit, so the largest value it can carry is 4,294,967,295; a
	/// position past 4 GiB cannot be expressed here and needs the ulong form below.
	/// </summary>
	public delegate void CosObjOffsetProc(OPAQUE_64_BITS obj, uint fileOffset, uint length, IntPtr clientData);

	/// <summary>
	/// Same shape as CosObjOffsetProc but with 64-bit offset and length, so the native signature
	/// must use 64-bit integers in both places.
	/// </summary>
	public delegate void CosObjOffsetProc64(OPAQUE_64_BITS obj, ulong fileOffset, ulong length, IntPtr clientData);

	public delegate ushort CosObjSetCallbackFlagProc(OPAQUE_64_BITS obj, ushort set);

	/// <summary>
	/// The ref record parameters arrive as pointers into native memory, and edits made through them
	/// are visible to the caller; the IntPtr result goes back as a raw pointer, with IntPtr.Zero
	/// read as null.
	/// </summary>
	public delegate IntPtr CrossDocLinkProc(IntPtr path, ref ASFileSysRec fileSys, ref AVDocViewDefRec viewDef, IntPtr srcDoc, IntPtr data);

	/// <summary>
	/// Identical to CrossDocLinkProc except for the extra destination record before srcDoc;
	/// arguments marshal by position, not name, so that order must match the native declaration
	/// exactly.
	/// </summary>
	public delegate IntPtr CrossDocLinkWithDestProc(IntPtr path, ref ASFileSysRec fileSys, ref AVDocViewDefRec viewDef, ref AVDestInfoRec destInfo, IntPtr srcDoc, IntPtr data);

	/// <summary>
	/// Each tool callback from here to IsPersistentProcType takes the tool record by ref as its
	/// first argument, so the callee receives a pointer to the native record rather than a copy it
	/// owns.
	/// </summary>
	public delegate void DeactivateProcType(ref AVToolRec tool);

	/// <summary>
	/// Hit coordinates are 32-bit int here, unlike oldDoClickProcType, whose short coordinates only
	/// span -32768 to 32767.
	/// </summary>
	public delegate ushort DoClickProcType(ref AVToolRec tool, IntPtr pageView, int xHit, int yHit, short flags, short clickNo);

	public delegate ushort DoKeyDownProcType(ref AVToolRec tool, ushort key, short flags);

	public delegate void DoLeaveProcType(ref AVToolRec tool, IntPtr pageView);

	public delegate IntPtr GetSelectionServerProcType(ref AVToolRec tool, IntPtr doc);

	public delegate ushort GetTypeProcType(ref AVToolRec tool);

	public delegate void HFTServerDestroyProc(IntPtr hftServer, IntPtr rock);

	public delegate IntPtr HFTServerProvideHFTProc(IntPtr hftServer, uint version, IntPtr rock);

	/// <summary>
	/// Note the mixed widths: flags is ushort here while DoClickProcType takes short flags, and
	/// each must match its own native declaration.
	/// </summary>
	public delegate ushort HandleMouseWheelScrollProc(ref AVToolRec tool, IntPtr pageView, short direction, short numLines, ushort flags);

	public delegate ushort IsPersistentProcType(ref AVToolRec tool);

	/// <summary>
	/// The action-handler callbacks through PDActionHandlerPasteProc all start with the handler
	/// record by ref, letting one managed handler serve several records by reading which one it was
	/// given.
	/// </summary>
	public delegate ushort PDActionHandlerCanCopyProc(ref PDActionHandlerRec pdah, OPAQUE_64_BITS action);

	public delegate ushort PDActionHandlerCanPasteProc(ref PDActionHandlerRec pdah, IntPtr dest, IntPtr data);

	public delegate IntPtr PDActionHandlerCopyProc(ref PDActionHandlerRec pdah, OPAQUE_64_BITS action);

	public delegate void PDActionHandlerDestroyDataProc(ref PDActionHandlerRec pdah, IntPtr data);

	public delegate void PDActionHandlerDestroyProc(ref PDActionHandlerRec pdah);

	public delegate ushort PDActionHandlerGetTypeProc(ref PDActionHandlerRec pdah);

	/// <summary>
	/// Returns OPAQUE_64_BITS by value, so the native side must expect that 64-bit value type as a
	/// return, not a pointer to it.
	/// </summary>
	public delegate OPAQUE_64_BITS PDActionHandlerPasteProc(ref PDActionHandlerRec pdah, IntPtr dest, IntPtr data);

	/// <summary>
	/// The annotation-handler callbacks mirror the action-handler set, each receiving the handler
	/// record by ref first, with annotations passed as OPAQUE_64_BITS values.
	/// </summary>
	public delegate ushort PDAnnotHandlerCanCopyProc(ref PDAnnotHandlerRec pdanh, IntPtr sourcePage, OPAQUE_64_BITS pdan);

	public delegate ushort PDAnnotHandlerCanPasteProc(ref PDAnnotHandlerRec pdanh, IntPtr destPage, ref ASFixedPoint center, IntPtr data);

	public delegate IntPtr PDAnnotHandlerCopyProc(ref PDAnnotHandlerRec pdanh, IntPtr sourcePage, OPAQUE_64_BITS pdan);

	public delegate void PDAnnotHandlerDeleteAnnotInfoProc(ref PDAnnotHandlerRec pdanh, ref PDAnnotInfoRec info);

	public delegate void PDAnnotHandlerDestroyDataProc(ref PDAnnotHandlerRec pdanh, IntPtr data);

	public delegate void PDAnnotHandlerDestroyProc(ref PDAnnotHandlerRec pdanh);

	public delegate uint PDAnnotHandlerGetAnnotInfoFlagsProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS pdan);

	public delegate IntPtr PDAnnotHandlerGetAnnotInfoProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS pdan, IntPtr pdpage);

	public delegate void PDAnnotHandlerGetHeelPointProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS pdan, ref ASFixedPoint point);

	/// <summary>
	/// The rectangle arrives by ref, so the callee can write into the caller's native rectangle; op
	/// is a 16-bit short.
	/// </summary>
	public delegate OPAQUE_64_BITS PDAnnotHandlerGetPrintAppearanceProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS pdan, ref ASFixedRect frAnnot, short op);

	public delegate ushort PDAnnotHandlerGetTypeProc(ref PDAnnotHandlerRec pdanh);

	public delegate OPAQUE_64_BITS PDAnnotHandlerPasteProc(ref PDAnnotHandlerRec pdanh, IntPtr destPage, ref ASFixedPoint center, IntPtr data);

	public delegate ushort PDAnnotWillPrintProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS annot);

	public delegate ushort PDAuthProc(IntPtr pdDoc);

	/// <summary>
	/// Differs from PDAuthProc only by the trailing clientData pointer, which the marshaler passes
	/// through without interpreting.
	/// </summary>
	public delegate ushort PDAuthProcEx(IntPtr pdDoc, IntPtr clientData);

	public delegate ushort PDCharProcEnumProc(IntPtr name, IntPtr obj, IntPtr clientData);

	/// <summary>
	/// Returns a 16-bit short, while PDCryptAuthorizeProc returns a 32-bit uint and takes authData
	/// before the requested permission; the two are not interchangeable.
	/// </summary>
	public delegate short PDCryptAuthorizeExProc(IntPtr pdDoc, uint reqObj, uint reqOpr, IntPtr authData);

	public delegate uint PDCryptAuthorizeProc(IntPtr pdDoc, IntPtr authData, uint permWanted);

	public delegate short PDCryptBatchAuthorizeProc(IntPtr pdDoc, uint reqObj, uint reqOpr, IntPtr authData);

	public delegate void PDCryptBatchFreeAuthDataProc(IntPtr authData);

	/// <summary>
	/// Takes no arguments and hands back a pointer; the matching free callback is
	/// PDCryptBatchFreeAuthDataProc, which receives that same pointer.
	/// </summary>
	public delegate IntPtr PDCryptBatchNewAuthDataProc();

	public delegate void PDCryptBatchParamDescProc(IntPtr settings, IntPtr paramDesc);

	public delegate void PDCryptBatchPostSequenceProc(IntPtr settings);

	public delegate ushort PDCryptBatchPreSequenceProc(IntPtr settings);

	public delegate ushort PDCryptBatchShowDialogProc(IntPtr settings);

	/// <summary>
	/// cryptHandler and secDataP are ref, so they marshal as pointers and the callee's writes reach
	/// the caller; this is how the callback returns values besides its ushort result.
	/// </summary>
	public delegate ushort PDCryptBatchUpdateSecurityDataProc(IntPtr pdDoc, IntPtr settings, ref ushort cryptHandler, ref IntPtr secDataP);

	public delegate ushort PDCryptCanParseEncryptDictProc(IntPtr pdDoc, OPAQUE_64_BITS encryptDict);

	public delegate ushort PDCryptDisplaySecurityDataProc(IntPtr pdDoc, ushort cryptHandler);

	public delegate ushort PDCryptEncryptDocMetadata(IntPtr pdDoc);

	public delegate void PDCryptFillEncryptDictProc(IntPtr pdDoc, OPAQUE_64_BITS encryptDict);

	public delegate ushort PDCryptFilterAuthorizeProc(IntPtr dP, ushort filterName, OPAQUE_64_BITS encryptDict, ushort bEncrypt, ushort bUIAllowed);

	/// <summary>
	/// Returns a 32-bit int rather than the ushort most callbacks here use, and key is a
	/// pointer-sized value passed by reference so the callee can replace it.
	/// </summary>
	public delegate int PDCryptFilterGetDataProc(IntPtr dP, ushort filterName, ref IntPtr key, ushort bNewKey, ushort bUIAllowed);

	/// <summary>
	/// The leading underscore in _params is only there because params is a C# keyword; marshaling
	/// is positional, so renaming it changes nothing at run time.
	/// </summary>
	public delegate void PDCryptFilterStreamProc(IntPtr dP, ushort filterName, ref ASCryptStmRec stm, ushort handOff, OPAQUE_64_BITS _params, int stmLength);

	public delegate void PDCryptFreeAuthDataProc(IntPtr pdDoc, IntPtr authData);

	public delegate void PDCryptFreeCryptDataProc(IntPtr pdDoc, IntPtr cryptData);

	public delegate void PDCryptFreeSecurityDataProc(IntPtr pdDoc, IntPtr secData);

	public delegate ushort PDCryptGetAuthDataExProc(IntPtr pdDoc, uint reqObj, uint reqOpr, ref IntPtr authDataP);

	public delegate ushort PDCryptGetAuthDataProc(IntPtr pdDoc, uint permWanted, ref IntPtr authDataP);

	/// <summary>
	/// Both perms and version are written through pointers; version is a 16-bit short.
	/// </summary>
	public delegate void PDCryptGetDocPermsProc(IntPtr pdDoc, ref IntPtr perms, ref short version);

	/// <summary>
	/// GCHTextType has ushort as its base type, so textType marshals as a 16-bit value matching the
	/// native parameter.
	/// </summary>
	public delegate IntPtr PDCryptGetInfoTextProc(IntPtr pdDoc, GCHTextType textType);

	public delegate void PDCryptGetSecurityInfoProc(IntPtr pdDoc, ref uint secInfo);

	public delegate IntPtr PDCryptNewAuthDataProc(IntPtr pdDoc);

	/// <summary>
	/// Same as PDCryptNewCryptDataProc plus a trailing ref int for a version, so each of the three
	/// outputs is written through its own pointer.
	/// </summary>
	public delegate void PDCryptNewCryptDataExProc(IntPtr pdDoc, ref IntPtr cryptData, ref int cryptDataLen, ref int cryptVersion);

	public delegate void PDCryptNewCryptDataProc(IntPtr pdDoc, ref IntPtr cryptData, ref int cryptDataLen);

	public delegate ushort PDCryptNewSecurityDataFromOriginalDocProc(IntPtr pdDoc, OPAQUE_64_BITS encryptDict, IntPtr alreadyOpenedDoc, OPAQUE_64_BITS openedEncryptDict, ref IntPtr authDataP);

	public delegate IntPtr PDCryptNewSecurityDataProc(IntPtr pdDoc, OPAQUE_64_BITS encryptDict);

	/// <summary>
	/// Takes nothing and returns a pointer-sized value; PDCryptReservedProc2 is a separate shape
	/// with two pointer arguments.
	/// </summary>
	public delegate IntPtr PDCryptReservedProc();

	public delegate IntPtr PDCryptReservedProc2(IntPtr pdDoc, IntPtr settings);

	public delegate ushort PDCryptUpdateSecurityDataProc(IntPtr pdDoc, ref ushort cryptHandler, ref IntPtr secDataP);

	public delegate void PDCryptValidateSecurityDataProc(IntPtr pdDoc, IntPtr secData);

	public delegate ushort PDDocEnumProc(IntPtr pdDoc, IntPtr clientData);

	public delegate void PDDocPreSaveProc(IntPtr pdDoc, ref PDDocPreSaveInfoRec preSaveInfo, IntPtr clientData);

	public delegate void PDDocPreWriteProc(IntPtr pdDoc, IntPtr clientData);

	public delegate int PDDocRequestEntireFileProc(IntPtr pdDoc, short reason, IntPtr clientData);

	/// <summary>
	/// startPage and nPages are 32-bit ints and reason is a 16-bit short, so the native frame is
	/// int, int, short in that order after the document.
	/// </summary>
	public delegate int PDDocRequestPagesProc(IntPtr pdDoc, int startPage, int nPages, short reason, IntPtr clientData);

	/// <summary>
	/// The Callback form takes document and page handles, while PDDocWillExportAnnotProc below
	/// takes the handler record by ref; the two cannot share a managed method.
	/// </summary>
	public delegate ushort PDDocWillExportAnnotCallback(IntPtr doc, IntPtr pdpage, OPAQUE_64_BITS src, OPAQUE_64_BITS dict);

	public delegate ushort PDDocWillExportAnnotProc(ref PDAnnotHandlerRec pdanh, OPAQUE_64_BITS src, OPAQUE_64_BITS dst);

	public delegate ushort PDDocWillImportAnnotCallback(IntPtr doc, IntPtr pdPage, OPAQUE_64_BITS annot);

	public delegate ushort PDDocWillImportAnnotProc(ref PDAnnotHandlerRec pdanh, IntPtr doc, IntPtr pdpage, OPAQUE_64_BITS annot);

	/// <summary>
	/// size is a 16-bit ushort while refCount is 32-bit, and each must keep its width.
	/// </summary>
	public delegate ushort PDEAttrEnumProc(IntPtr attrHdrP, uint refCount, ushort size, IntPtr clientData);

	public delegate ushort PDEClipEnumProc(IntPtr elem, IntPtr clientData);

	public delegate ushort PDEElementEnumProc(IntPtr elem, IntPtr clientData);

	public delegate void PDEObjectDumpProc(IntPtr obj, IntPtr dumpInfo, IntPtr clientData);

	public delegate IntPtr PDFileSpecAcquireASPathProc(IntPtr fileSpecHandlerObj, OPAQUE_64_BITS fileSpec, IntPtr relativeToThisPath);

	public delegate OPAQUE_64_BITS PDFileSpecNewFromASPathProc(IntPtr fileSpecHandlerObj, IntPtr pdDoc, IntPtr path, IntPtr relativeToThisPath);

	/// <summary>
	/// The text comes as a raw pointer with an explicit length, so it is not converted to a managed
	/// string; _string carries an underscore because string is a keyword.
	/// </summary>
	public delegate ushort PDFindTranslateStringProc(IntPtr _string, int stringLength, IntPtr pdWord, IntPtr clientData);

	public delegate ushort PDFontEnumProc(IntPtr font, ref PDFontFlags fontFlags, IntPtr clientData);

	public delegate ushort PDGetDataProc(IntPtr data, uint lenData, IntPtr clientData);

	/// <summary>
	/// ref int marshals as a pointer to a 32-bit integer in the caller's memory.
	/// </summary>
	public delegate ushort PDGraphicEnumCacheDeviceProc(ref int parms, IntPtr clientData);

	/// <summary>
	/// The width point is passed by value, unlike most other point parameters here, which are ref,
	/// so the native signature must take the structure itself.
	/// </summary>
	public delegate ushort PDGraphicEnumCharWidthProc(ASFixedPoint width, IntPtr clientData);

	public delegate ushort PDGraphicEnumImageProc(IntPtr obj, IntPtr clientData);

	public delegate ushort PDGraphicEnumPathProc(IntPtr obj, IntPtr clientData);

	public delegate ushort PDGraphicEnumRestoreProc(IntPtr clientData);

	public delegate ushort PDGraphicEnumSaveProc(IntPtr clientData);

	public delegate ushort PDGraphicEnumTextProc(IntPtr obj, IntPtr clientData);

	public delegate ushort PDGraphicEnumXObjectRefMatrixProc(ref ASFixedMatrix matrix, IntPtr clientData);

	public delegate ushort PDGraphicEnumXObjectRefProc(IntPtr name, ref ASFixedRect bbox, IntPtr clientData);

	public delegate void PDImplicitMetadataProc(IntPtr pdDoc, IntPtr data);

	public delegate ushort PDLaunchActionProc(IntPtr fileSpecHandlerObj, IntPtr pdDoc, OPAQUE_64_BITS pdAction);

	public delegate ushort PDOCConfigEnumProc(IntPtr occonfig, IntPtr clientData);

	public delegate ushort PDOCGEnumProc(IntPtr ocg, IntPtr clientData);

	public delegate ushort PDPageEnumInksCallback(ref PDPageInkRec ink, IntPtr clientData);

	public delegate ushort PDPageStmImageDataProc(IntPtr data, uint dataLen, IntPtr clientData);

	public delegate void PDPageStmStringOverflowProc(IntPtr sVal, uint sValLen, IntPtr clientData);

	public delegate ushort PDPathClosePathProc(IntPtr clientData);

	/// <summary>
	/// The path callbacks through PDPathYCurveToProc take points by ref and clientData last;
	/// CurveTo takes three points, VCurveTo and YCurveTo two, LineTo and MoveTo one, and ClosePath
	/// only clientData.
	/// </summary>
	public delegate ushort PDPathCurveToProc(ref ASFixedPoint p1, ref ASFixedPoint p2, ref ASFixedPoint p3, IntPtr clientData);

	public delegate ushort PDPathLineToProc(ref ASFixedPoint p1, IntPtr clientData);

	public delegate ushort PDPathMoveToProc(ref ASFixedPoint p1, IntPtr clientData);

	public delegate ushort PDPathRectProc(ref ASFixedPoint p1, ref ASFixedPoint p2, IntPtr clientData);

	public delegate ushort PDPathVCurveToProc(ref ASFixedPoint p1, ref ASFixedPoint p2, IntPtr clientData);

	public delegate ushort PDPathYCurveToProc(ref ASFixedPoint p1, ref ASFixedPoint p2, IntPtr clientData);

	/// <summary>
	/// The name is an [In] LPStr, so the marshaler copies the native null-terminated ANSI string
	/// into a new managed string; a null pointer arrives as null, and edits to the string never
	/// reach native memory.
	/// </summary>
	public delegate ushort PDResourceEnumColorSpaceProc([In, MarshalAs(UnmanagedType.LPStr)] string name, OPAQUE_64_BITS colorSpace, IntPtr clientData);

	public delegate ushort PDResourceEnumFontProc(IntPtr font, [In, MarshalAs(UnmanagedType.LPStr)] string name, IntPtr clientData);

	public delegate ushort PDResourceEnumProcSetProc([In, MarshalAs(UnmanagedType.LPStr)] string name, IntPtr clientData);

	public delegate ushort PDResourceEnumXObjectProc(IntPtr xObject, [In, MarshalAs(UnmanagedType.LPStr)] string name, IntPtr clientData);

	/// <summary>
	/// Unlike the LPStr names above, the text is a raw pointer plus a 32-bit length, so reading it
	/// with a null-terminated conversion would stop at the first zero byte; copy exactly stringLen
	/// bytes instead.
	/// </summary>
	public delegate ushort PDStringEnumProc(IntPtr font, IntPtr _string, int stringLen, int delta, IntPtr clientData);

	public delegate ushort PDSysFontEnumProc(IntPtr sysFont, IntPtr clientData);

	public delegate ushort PDTextSelectEnumQuadProc(IntPtr procObj, int page, ref ASFixedQuad quad);

	/// <summary>
	/// Same as PDTextSelectEnumTextProc except for the uint rtfCntFlag placed before textLen.
	/// </summary>
	public delegate ushort PDTextSelectEnumRTFTextProc(IntPtr procObj, IntPtr font, int size, ref PDColorValueRec color, IntPtr text, uint rtfCntFlag, int textLen);

	public delegate ushort PDTextSelectEnumTextProc(IntPtr procObj, IntPtr font, int size, ref PDColorValueRec color, IntPtr text, int textLen);

	public delegate void PDThumbCreationDrawThumbProc(IntPtr thumb, IntPtr clientData);

	public delegate ushort PDThumbCreationGetThumbDataProc(IntPtr page, int thumbScale, int width, int height, IntPtr thumbData, IntPtr clientData);

	public delegate ushort PDThumbCreationNotifyPageProc(int pageNum, IntPtr clientData);

	/// <summary>
	/// startTime is a 32-bit unsigned value, so it wraps to zero after 4,294,967,295.
	/// </summary>
	public delegate ushort PDWordFinderCtrlProc(uint startTime, IntPtr clientData);

	public delegate ushort PDWordProc(IntPtr wObj, IntPtr wInfo, int pgNum, IntPtr clientData);

	public delegate ushort PDXObjectFilterEnumProc(IntPtr filter, OPAQUE_64_BITS decodeParms, IntPtr clientData);

	/// <summary>
	/// The PM callbacks through PMSetTextProc all end with clientData; the getters return 32-bit
	/// ints and the setters take them.
	/// </summary>
	public delegate void PMBeginOperationProc(IntPtr clientData);

	public delegate void PMEndOperationProc(IntPtr clientData);

	public delegate int PMGetCurrValueProc(IntPtr clientData);

	public delegate int PMGetDurationProc(IntPtr clientData);

	public delegate void PMSetCurrValueProc(int currValue, IntPtr clientData);

	public delegate void PMSetDurationProc(int duration, IntPtr clientData);

	public delegate void PMSetTextProc(IntPtr text, IntPtr clientData);

	/// <summary>
	/// The old-prefixed annotation, selection and page-view callbacks use 16-bit short coordinates,
	/// limited to -32768 through 32767, and take handlers as plain IntPtr rather than ref records.
	/// </summary>
	public delegate ushort oldAVAnnotHandlerAdjustCursorProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, short xHit, short yHit);

	public delegate ushort oldAVAnnotHandlerDoClickProc(IntPtr annotHandler, OPAQUE_64_BITS hitAnnot, IntPtr pageView, short xHit, short yHit, short flags, short clickNo);

	public delegate void oldAVAnnotHandlerDrawExProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, IntPtr updateRect);

	public delegate void oldAVAnnotHandlerGetAnnotViewBBoxProc(IntPtr annotHandler, IntPtr pageView, OPAQUE_64_BITS anAnnot, IntPtr bbox);

	public delegate ushort oldAVAnnotHandlerPtInAnnotViewBBoxProc(IntPtr annotHandler, IntPtr pageView, OPAQUE_64_BITS anAnnot, short xHit, short yHit);

	public delegate ushort oldAVDocSelectionGetAVRectProc(IntPtr doc, int pageNo, IntPtr rect, IntPtr data);

	public delegate ushort oldAVDocSelectionShowMenuProc(IntPtr doc, IntPtr data, short x, short y);

	public delegate ushort oldAVPageViewClickProc(IntPtr pageView, short x, short y, short flags, short clickNo, IntPtr data);

	public delegate ushort oldAVPageViewCursorProc(IntPtr pageView, short x, short y, IntPtr data);

	public delegate void oldAVPageViewDrawProc(IntPtr pageView, IntPtr updateRect, IntPtr data);

	/// <summary>
	/// Receives the tool record by ref like the newer tool callbacks but returns a raw pointer,
	/// which the marshaler does not convert.
	/// </summary>
	public delegate IntPtr oldAVToolGetLabelProc(ref AVToolRec tool);

	/// <summary>
	/// Takes the tool as an IntPtr, not ref AVToolRec, so no structure marshaling occurs;
	/// coordinates are 16-bit.
	/// </summary>
	public delegate ushort oldAdjustCursorProcType(IntPtr tool, IntPtr pageView, short x, short y);

	public delegate ushort oldDoClickProcType(IntPtr tool, IntPtr pageView, short xHit, short yHit, short flags, short clickNo);
}
