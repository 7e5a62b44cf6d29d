/*
 * Declares managed bindings to a native PDF content-editing layer. Every method is a static extern
 * P/Invoke stub into one native library, bound by an explicit entry point name ending in _f, so
 * renaming a C# method never changes which native function it reaches. Content, elements, text,
 * paths, images, fonts, color spaces and state objects cross as IntPtr handles. Cos objects cross
 * as the 8-byte OPAQUE_64_BITS struct, and structs go by ref with an explicit size argument. The
 * usual path is to build or open a content object, walk its elements by index, query or edit them,
 * then serialize with PDEContentToCosObj; no state is kept on the managed side.
 */
namespace CyviDor.Acrobat.Sdk.Functions
{
	using CyviDor.Acrobat.Sdk.Callbacks;
	using CyviDor.Acrobat.Sdk.Enums;
	using CyviDor.Acrobat.Sdk.Structs;
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The stubs use the DllImport defaults: platform calling convention and no SetLastError, so
	/// Marshal.GetLastWin32Error carries nothing from these calls. No parameter is a string or
	/// bool, so no charset or bool conversion happens. Text crosses as raw IntPtr buffers, and
	/// yes/no results come back as ushort, so test them against zero rather than casting.
	/// </summary>
	public static class PDELayer
	{
		/// <summary>
		/// metadataASText receives a handle written by the native side; start it at IntPtr.Zero so
		/// a call that writes nothing leaves a value the caller can test, and check the ushort
		/// result before using the handle.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerGetXAPMetadata_f")]
		public static extern ushort PDEContainerGetXAPMetadata(IntPtr pdeContainer, ref IntPtr metadataASText);
		/// <summary>
		/// Counterpart of PDEContainerGetXAPMetadata: the text handle goes in by value because the
		/// native side only reads it, and the document handle travels with the container.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerSetXAPMetadata_f")]
		public static extern void PDEContainerSetXAPMetadata(IntPtr pdeContainer, IntPtr pdDoc, IntPtr metadataASText);
		/// <summary>
		/// Both Cos objects go by ref, so the native side receives pointers to the caller's 8-byte
		/// copies. The returned content handle is created for the caller and, under the layer's
		/// reference-counting rule, must be passed to PDERelease when finished.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentCreateFromCosObj_f")]
		public static extern IntPtr PDEContentCreateFromCosObj(ref OPAQUE_64_BITS contents, ref OPAQUE_64_BITS resources);
		/// <summary>
		/// attrsSize tells the native side how many bytes of attrsP it may fill. Pass
		/// Marshal.SizeOf of PDEContentAttrs so the write matches the managed layout.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentGetAttrs_f")]
		public static extern void PDEContentGetAttrs(IntPtr pdeContent, ref PDEContentAttrs attrsP, uint attrsSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentGetResources_f")]
		public static extern int PDEContentGetResources(IntPtr pdeContent, int type, ref IntPtr resourcesP);
		/// <summary>
		/// Pair with PDEContentGetElem: valid indices run from 0 to count minus 1, so a count of 0
		/// means a loop over elements never runs. Example: a count of 3 gives indices 0, 1 and 2.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentGetNumElems_f")]
		public static extern int PDEContentGetNumElems(IntPtr pdeContent);
		/// <summary>
		/// The element handle is borrowed from the content, not acquired. Call PDEAcquire before
		/// keeping it past the content's lifetime or across edits that may remove the element.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentGetElem_f")]
		public static extern IntPtr PDEContentGetElem(IntPtr pdeContent, int index);
		/// <summary>
		/// The coordinates in ASFixedRect are 16.16 fixed-point ints, with the integer part in the
		/// high 16 bits. Example: 72.0 is 72 × 65536 = 4718592, and 0.5 is 32768.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetBBox_f")]
		public static extern void PDEElementGetBBox(IntPtr pdeElement, ref ASFixedRect bboxP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetGState_f")]
		public static extern void PDEElementGetGState(IntPtr pdeElement, ref PDEGraphicState stateP, uint stateSize);
		/// <summary>
		/// A fixed-point matrix can only hold values from about −32768 to just under 32768. The Ex
		/// variants fill an ASDoubleMatrix instead, which lifts that limit for large translations
		/// or scales.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetMatrix_f")]
		public static extern void PDEElementGetMatrix(IntPtr pdeElement, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetMatrixEx_f")]
		public static extern void PDEElementGetMatrixEx(IntPtr pdeElement, ref ASDoubleMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormGetMatrix_f")]
		public static extern void PDEFormGetMatrix(IntPtr pdeForm, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormGetMatrixEx_f")]
		public static extern void PDEFormGetMatrixEx(IntPtr pdeForm, ref ASDoubleMatrix matrixP);
		/// <summary>
		/// Returns the element's clip without acquiring it; walk the clip's members with
		/// PDEClipGetNumElems and PDEClipGetElem.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetClip_f")]
		public static extern IntPtr PDEElementGetClip(IntPtr pdeElement);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetNumChars_f")]
		public static extern int PDETextGetNumChars(IntPtr pdeText);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetNumRuns_f")]
		public static extern int PDETextGetNumRuns(IntPtr pdeText);
		/// <summary>
		/// Character offsets accumulate across runs. Example: with runs of 5 and 3 characters, run
		/// 1 starts at offset 5, and PDETextGetRunForChar for character 6 returns run 1.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunGetCharOffset_f")]
		public static extern int PDETextRunGetCharOffset(IntPtr pdeText, int runIndex);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetRunForChar_f")]
		public static extern int PDETextGetRunForChar(IntPtr pdeText, int charIndex);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunGetNumChars_f")]
		public static extern int PDETextRunGetNumChars(IntPtr pdeText, int runIndex);
		/// <summary>
		/// The PDEText functions that take flags and index share one convention: flags chooses
		/// whether index counts text runs or single characters, so the same index can name
		/// different text depending on flags.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetBBox_f")]
		public static extern void PDETextGetBBox(IntPtr pdeText, uint flags, int index, ref ASFixedRect bboxP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetGState_f")]
		public static extern void PDETextGetGState(IntPtr pdeText, uint flags, int index, ref PDEGraphicState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetTextState_f")]
		public static extern void PDETextGetTextState(IntPtr pdeText, uint flags, int index, ref PDETextState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetFont_f")]
		public static extern IntPtr PDETextGetFont(IntPtr pdeText, uint flags, int index);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetTextMatrix_f")]
		public static extern void PDETextGetTextMatrix(IntPtr pdeText, uint flags, int index, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetStrokeMatrix_f")]
		public static extern void PDETextGetStrokeMatrix(IntPtr pdeText, uint flags, int index, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetAdvanceWidth_f")]
		public static extern void PDETextGetAdvanceWidth(IntPtr pdeText, uint flags, int index, ref ASFixedPoint advanceP);
		/// <summary>
		/// textBuffer is caller-owned unmanaged memory that the native side writes into. Size it
		/// from PDETextGetNumBytes with the same flags and index, because byte counts and character
		/// counts differ for multibyte fonts.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetText_f")]
		public static extern int PDETextGetText(IntPtr pdeText, uint flags, int index, IntPtr textBuffer);
		/// <summary>
		/// Pass ref to the first element of an int array so the native side sees the start of the
		/// array. dataSize counts bytes, so an int[n] buffer is n × 4 bytes.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathGetData_f")]
		public static extern uint PDEPathGetData(IntPtr path, ref int data, uint dataSize);
		/// <summary>
		/// Binds the same native entry point as the overload above. The IntPtr form lets a caller
		/// pass memory from Marshal.AllocHGlobal, or IntPtr.Zero with dataSize 0, without pinning a
		/// managed array.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathGetData_f")]
		public static extern uint PDEPathGetData(IntPtr path, IntPtr data, uint dataSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathGetPaintOp_f")]
		public static extern uint PDEPathGetPaintOp(IntPtr path);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetAttrs_f")]
		public static extern void PDEImageGetAttrs(IntPtr image, ref PDEImageAttrs attrsP, uint attrsSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetColorSpace_f")]
		public static extern IntPtr PDEImageGetColorSpace(IntPtr image);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageIsCosObj_f")]
		public static extern ushort PDEImageIsCosObj(IntPtr image);
		/// <summary>
		/// encodedLenP receives the encoded data length. The ushort result says whether the data is
		/// encoded, so treat the length as meaningful only when that result is nonzero.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageDataIsEncoded_f")]
		public static extern ushort PDEImageDataIsEncoded(IntPtr image, ref uint encodedLenP);
		/// <summary>
		/// buffer must be unmanaged memory large enough for the image data; PDEImageGetDataLen
		/// gives the size to allocate, and flags selects the form in which the data is returned.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetData_f")]
		public static extern void PDEImageGetData(IntPtr image, uint flags, IntPtr buffer);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetDataStm_f")]
		public static extern IntPtr PDEImageGetDataStm(IntPtr image, uint flags);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetDataLen_f")]
		public static extern int PDEImageGetDataLen(IntPtr image);
        [DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetFilterArray_f")]
        public static extern int PDEImageGetFilterArray(IntPtr image, ref PDEFilterArray filtersP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetCosObj_f")]
		public static extern void PDEImageGetCosObj(IntPtr image, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipGetNumElems_f")]
		public static extern int PDEClipGetNumElems(IntPtr clip);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipGetElem_f")]
		public static extern IntPtr PDEClipGetElem(IntPtr clip, int index);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXObjectGetCosObj_f")]
		public static extern void PDEXObjectGetCosObj(IntPtr xObject, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormGetCosObj_f")]
		public static extern void PDEFormGetCosObj(IntPtr form, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSGetAttrs_f")]
		public static extern void PDEPSGetAttrs(IntPtr ps, ref PDEPSAttrs attrsP, uint attrsSize);
		/// <summary>
		/// offset lets the PostScript data be read in pieces: read up to bufferSize bytes and
		/// advance offset by the returned count. Example: 10000 bytes with a 4096-byte buffer are
		/// read at offsets 0, 4096 and 8192, and the last read returns 1808.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSGetData_f")]
		public static extern uint PDEPSGetData(IntPtr ps, IntPtr buffer, uint bufferSize, int offset);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSGetDataStm_f")]
		public static extern IntPtr PDEPSGetDataStm(IntPtr ps);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetAttrs_f")]
		public static extern void PDEFontGetAttrs(IntPtr font, ref PDEFontAttrs attrsP, uint attrsSize);
		/// <summary>
		/// widthsP is ref to the first element of a caller array that receives the widths. Nothing
		/// here passes the array's length, so the array must hold every entry the font writes.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetWidths_f")]
		public static extern void PDEFontGetWidths(IntPtr font, ref short widthsP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetCosObj_f")]
		public static extern void PDEFontGetCosObj(IntPtr font, ref OPAQUE_64_BITS cosObjP);
		/// <summary>
		/// This getter and the other name and tag getters here return 16-bit atoms. Compare them
		/// with other atom values, not with strings.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetName_f")]
		public static extern ushort PDEColorSpaceGetName(IntPtr colorSpace);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetCosObj_f")]
		public static extern void PDEColorSpaceGetCosObj(IntPtr colorSpace, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetNumComps_f")]
		public static extern int PDEColorSpaceGetNumComps(IntPtr colorSpace);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetBase_f")]
		public static extern ushort PDEColorSpaceGetBase(IntPtr colorSpace);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetHiVal_f")]
		public static extern int PDEColorSpaceGetHiVal(IntPtr colorSpace);
		/// <summary>
		/// colorTableP is caller memory that receives the lookup table of an indexed space. Its
		/// size is (hival + 1) × base components bytes, taken from PDEColorSpaceGetHiVal and
		/// PDEColorSpaceGetBaseNumComps. Example: hival 255 with 3 components needs 768 bytes.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetCTable_f")]
		public static extern void PDEColorSpaceGetCTable(IntPtr colorSpace, IntPtr colorTableP);
		/// <summary>
		/// Every element crosses as a plain IntPtr, so compare this type code with the element type
		/// enumeration before passing the handle to a function for a specific kind such as text,
		/// path or image.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEObjectGetType_f")]
		public static extern int PDEObjectGetType(IntPtr obj);
		/// <summary>
		/// Adds one reference to the object. Each call must be matched by one PDERelease, or the
		/// object is never freed.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEAcquire_f")]
		public static extern void PDEAcquire(IntPtr obj);
		/// <summary>
		/// Drops one reference. Call it once for each handle from a Create or Acquire function and
		/// for each PDEAcquire. Calling it on a borrowed Get result gives up a reference the caller
		/// never held.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDERelease_f")]
		public static extern void PDERelease(IntPtr obj);
		/// <summary>
		/// The delegate is marshaled as a function pointer that the marshaler keeps alive only for
		/// this call. clientData is an opaque value for the callback; GCHandle.ToIntPtr of a
		/// managed object is one way to reach managed state from inside it.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEObjectDump_f")]
		public static extern void PDEObjectDump(IntPtr obj, int levels, PDEObjectDumpProc proc, IntPtr clientData);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDELogDump_f")]
		public static extern void PDELogDump(PDEObjectDumpProc proc, IntPtr clientData);
		/// <summary>
		/// Same callback rule as the dump functions: the delegate must stay reachable for as long
		/// as the native side may call it.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEAttrEnumTable_f")]
		public static extern void PDEAttrEnumTable(PDEAttrEnumProc enumProc, IntPtr clientData);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetCosObj_f")]
		public static extern void PDEExtGStateGetCosObj(IntPtr extGState, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetQuad_f")]
		public static extern void PDETextGetQuad(IntPtr pdeText, uint flags, int index, ref ASFixedQuad quadP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPlaceGetMCTag_f")]
		public static extern ushort PDEPlaceGetMCTag(IntPtr pdePlace);
		/// <summary>
		/// placeDictP and isInline are outputs. isInline tells whether the dictionary sits inline
		/// in the content, and the ushort result says whether a dictionary was found, so read both
		/// only when that result is nonzero.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPlaceGetDict_f")]
		public static extern ushort PDEPlaceGetDict(IntPtr pdePlace, ref OPAQUE_64_BITS placeDictP, ref ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerGetMCTag_f")]
		public static extern ushort PDEContainerGetMCTag(IntPtr pdeContainer);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerGetDict_f")]
		public static extern ushort PDEContainerGetDict(IntPtr pdeContainer, ref OPAQUE_64_BITS placeDictP, ref ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerGetContent_f")]
		public static extern IntPtr PDEContainerGetContent(IntPtr pdeContainer);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetBaseNumComps_f")]
		public static extern int PDEColorSpaceGetBaseNumComps(IntPtr colorSpace);
		/// <summary>
		/// Unlike the other state functions, stateSize is an int here; pass the same Marshal.SizeOf
		/// value. The filled struct is a starting graphics state for PDETextAdd or
		/// PDEElementSetGState.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEDefaultGState_f")]
		public static extern void PDEDefaultGState(ref PDEGraphicState stateP, int stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPatternGetCosObj_f")]
		public static extern void PDEPatternGetCosObj(IntPtr pattern, ref OPAQUE_64_BITS cosObjP);
		/// <summary>
		/// Walks the elements straight from the Cos contents and resources and calls enumProc for
		/// each one. The delegate must stay reachable for the whole call, and clientData is handed
		/// on to it.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEEnumElements_f")]
		public static extern void PDEEnumElements(ref OPAQUE_64_BITS contents, ref OPAQUE_64_BITS resources, uint flags, PDEElementEnumProc enumProc, IntPtr enumProcClientData);
		/// <summary>
		/// text is raw bytes in the font's encoding and len is a byte count, not a character count;
		/// PDEFontGetNumCodeBytes tells how many bytes one character code takes in that font.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontSumWidths_f")]
		public static extern int PDEFontSumWidths(IntPtr font, IntPtr text, int len);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetNumCodeBytes_f")]
		public static extern short PDEFontGetNumCodeBytes(IntPtr font, IntPtr text, int len);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEDeviceNColorsGetColorValue_f")]
		public static extern int PDEDeviceNColorsGetColorValue(IntPtr colors, int index);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontIsMultiByte_f")]
		public static extern ushort PDEFontIsMultiByte(IntPtr font);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetNumBytes_f")]
		public static extern int PDETextGetNumBytes(IntPtr pdeText, uint flags, int index);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEGroupGetContent_f")]
		public static extern IntPtr PDEGroupGetContent(IntPtr pdeGroup);
		/// <summary>
		/// Flattens nested clip groups and calls enumProc for each resulting clipping element; the
		/// same delegate-lifetime rule as the other enumerators applies.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipFlattenedEnumElems_f")]
		public static extern ushort PDEClipFlattenedEnumElems(IntPtr clip, PDEClipEnumProc enumProc, IntPtr enumProcClientData);
		/// <summary>
		/// The point and rect are passed by value, not by ref as elsewhere, so the managed struct
		/// layout must match the native one exactly.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementIsAtPoint_f")]
		public static extern ushort PDEElementIsAtPoint(IntPtr elem, ASFixedPoint point);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementIsAtRect_f")]
		public static extern ushort PDEElementIsAtRect(IntPtr elem, ASFixedRect rect);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextIsAtPoint_f")]
		public static extern ushort PDETextIsAtPoint(IntPtr pdeText, uint flags, int index, ASFixedPoint point);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextIsAtRect_f")]
		public static extern ushort PDETextIsAtRect(IntPtr pdeText, uint flags, int index, ASFixedRect rect);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetOneByteEncoding_f")]
		public static extern ushort PDEFontGetOneByteEncoding(IntPtr font, ref ushort encodingDelta);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEShadingGetCosObj_f")]
		public static extern void PDEShadingGetCosObj(IntPtr shading, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEUnknownGetOpName_f")]
		public static extern ushort PDEUnknownGetOpName(IntPtr pdeUnknown);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentGetDefaultColorSpace_f")]
		public static extern IntPtr PDEContentGetDefaultColorSpace(IntPtr pdeContent, ushort colorSpaceName);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetDecodeArray_f")]
		public static extern uint PDEImageGetDecodeArray(IntPtr image, ref int decode, uint decodeSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginContainerGetMCTag_f")]
		public static extern ushort PDEBeginContainerGetMCTag(IntPtr pdeBeginContainer);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginContainerGetDict_f")]
		public static extern ushort PDEBeginContainerGetDict(IntPtr pdeBeginContainer, ref OPAQUE_64_BITS dictP, ref ushort isInlineP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskGetCosObj_f")]
		public static extern void PDESoftMaskGetCosObj(IntPtr pdeSoftMask, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskAcquireForm_f")]
		public static extern IntPtr PDESoftMaskAcquireForm(IntPtr pdeSoftMask, ref ASFixedMatrix matrixP);
		/// <summary>
		/// pColorValues is ref to the first element of a caller int array with numValues slots,
		/// which receive fixed-point color components.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskGetBackdropColor_f")]
		public static extern int PDESoftMaskGetBackdropColor(IntPtr pdeSoftMask, ref int pColorValues, int numValues);
		/// <summary>
		/// Returns the Cos object by value, unlike the getters that fill a ref OPAQUE_64_BITS;
		/// PDESoftMaskSetTransferFunction takes it back the same way.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskGetTransferFunction_f")]
		public static extern OPAQUE_64_BITS PDESoftMaskGetTransferFunction(IntPtr pdeSoftMask);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupGetCosObj_f")]
		public static extern void PDEXGroupGetCosObj(IntPtr pdeXGroup, ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupGetKnockout_f")]
		public static extern ushort PDEXGroupGetKnockout(IntPtr pdeXGroup);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupGetIsolated_f")]
		public static extern ushort PDEXGroupGetIsolated(IntPtr pdeXGroup);
		/// <summary>
		/// A handle from an Acquire function carries a reference that the caller must pass to
		/// PDERelease, unlike the borrowed Get results.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupAcquireColorSpace_f")]
		public static extern IntPtr PDEXGroupAcquireColorSpace(IntPtr pdeXGroup);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormAcquireXGroup_f")]
		public static extern IntPtr PDEFormAcquireXGroup(IntPtr pdeForm);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormHasXGroup_f")]
		public static extern ushort PDEFormHasXGroup(IntPtr pdeForm);
		/// <summary>
		/// stateP is filled only when the element has a graphics state, so check the ushort result
		/// before trusting the struct's contents.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementHasGState_f")]
		public static extern ushort PDEElementHasGState(IntPtr pdeElement, ref PDEGraphicState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetOPM_f")]
		public static extern int PDEExtGStateGetOPM(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetOPFill_f")]
		public static extern ushort PDEExtGStateGetOPFill(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetOPStroke_f")]
		public static extern ushort PDEExtGStateGetOPStroke(IntPtr pdeExtGState);
		/// <summary>
		/// Opacity values are 16.16 fixed-point, so 65536 is fully opaque and 32768 is half.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetOpacityFill_f")]
		public static extern int PDEExtGStateGetOpacityFill(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetOpacityStroke_f")]
		public static extern int PDEExtGStateGetOpacityStroke(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetBlendMode_f")]
		public static extern ushort PDEExtGStateGetBlendMode(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetAIS_f")]
		public static extern ushort PDEExtGStateGetAIS(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateHasSoftMask_f")]
		public static extern ushort PDEExtGStateHasSoftMask(IntPtr pdeExtGState);
		/// <summary>
		/// The returned soft mask is acquired for the caller and must be released with PDERelease.
		/// Check PDEExtGStateHasSoftMask first.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateAcquireSoftMask_f")]
		public static extern IntPtr PDEExtGStateAcquireSoftMask(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageHasSMask_f")]
		public static extern ushort PDEImageHasSMask(IntPtr image);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetSMask_f")]
		public static extern IntPtr PDEImageGetSMask(IntPtr image);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageGetMatteArray_f")]
		public static extern uint PDEImageGetMatteArray(IntPtr image, ref int matte, uint numComp);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetState_f")]
		public static extern void PDETextGetState(IntPtr pdeText, uint flags, int index, ref PDETextState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetTK_f")]
		public static extern ushort PDEExtGStateGetTK(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateGetSA_f")]
		public static extern ushort PDEExtGStateGetSA(IntPtr pdeExtGState);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskGetName_f")]
		public static extern ushort PDESoftMaskGetName(IntPtr pdeSoftMask);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetMatrix_f")]
		public static extern void PDETextGetMatrix(IntPtr pdeText, uint flags, int index, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetOCMD_f")]
		public static extern IntPtr PDEElementGetOCMD(IntPtr elem);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementIsCurrentlyVisible_f")]
		public static extern ushort PDEElementIsCurrentlyVisible(IntPtr elem, IntPtr content, IntPtr ocContext);
		/// <summary>
		/// visibilities is ref to the first element of a ushort array, and capacity is the number
		/// of slots in that array, not a byte count.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementGetAllVisibilities_f")]
		public static extern uint PDEElementGetAllVisibilities(IntPtr elem, IntPtr content, IntPtr ocContext, ref ushort visibilities, uint capacity);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementMakeVisible_f")]
		public static extern ushort PDEElementMakeVisible(IntPtr elem, IntPtr content, IntPtr ocContext);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontIsEmbedded_f")]
		public static extern ushort PDEFontIsEmbedded(IntPtr pdeFont);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetSysFont_f")]
		public static extern IntPtr PDEFontGetSysFont(IntPtr pdeFont);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetSysEncoding_f")]
		public static extern IntPtr PDEFontGetSysEncoding(IntPtr pdeFont);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetAdvance_f")]
		public static extern void PDETextGetAdvance(IntPtr pdeText, uint flags, int index, ref ASFixedPoint advanceP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemGetFont_f")]
		public static extern IntPtr PDETextItemGetFont(IntPtr textItem);
		/// <summary>
		/// charOffset picks the character within the item whose text matrix is wanted, so the
		/// result can differ from one character to the next.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemGetTextMatrix_f")]
		public static extern void PDETextItemGetTextMatrix(IntPtr textItem, uint charOffset, ref ASFixedMatrix textMatrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemGetTextState_f")]
		public static extern void PDETextItemGetTextState(IntPtr textItem, ref PDETextState textStateP, uint textStateSize);
		/// <summary>
		/// Gives the length to allocate before PDETextItemCopyText, whose bufferSize must not
		/// exceed the memory actually allocated.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemGetTextLen_f")]
		public static extern uint PDETextItemGetTextLen(IntPtr textItem);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemCopyText_f")]
		public static extern uint PDETextItemCopyText(IntPtr textItem, IntPtr buffer, uint bufferSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemGetGState_f")]
		public static extern void PDETextItemGetGState(IntPtr textItem, ref PDEGraphicState stateP, uint stateSize);
		/// <summary>
		/// index is unsigned here while most text functions take int, so pass a non-negative item
		/// index.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextGetItem_f")]
		public static extern IntPtr PDETextGetItem(IntPtr text, uint index);
		/// <summary>
		/// Creates an empty content object owned by the caller. Elements are added with
		/// PDEContentAddElem, and the result is serialized with PDEContentToCosObj before it is
		/// released.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentCreate_f")]
		public static extern IntPtr PDEContentCreate();
		/// <summary>
		/// Serializes the content into new contents and resources Cos objects written to contentsP
		/// and resourcesP. attrs and filtersP go by ref, so they need real structs even when left
		/// at defaults.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentToCosObj_f")]
		public static extern void PDEContentToCosObj(IntPtr pdeContent, uint flags, ref PDEContentAttrs attrs, uint attrsSize, IntPtr cosDoc, ref PDEFilterArray filtersP, ref OPAQUE_64_BITS contentsP, ref OPAQUE_64_BITS resourcesP);
		/// <summary>
		/// Removing an element shifts the ones after it down by one, so when removing several, go
		/// from the highest index to the lowest. Example: removing 1 and then 3 from five elements
		/// would delete the original element 4.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentRemoveElem_f")]
		public static extern void PDEContentRemoveElem(IntPtr pdeContent, int index);
		/// <summary>
		/// The element is placed after addAfterIndex, so -1 inserts at the front and count minus 1
		/// appends. Example: with 3 elements, addAfterIndex 2 puts the new one at index 3. The
		/// content takes its own reference, so the caller still releases its handle.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentAddElem_f")]
		public static extern void PDEContentAddElem(IntPtr pdeContent, int addAfterIndex, IntPtr pdeElement);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementSetGState_f")]
		public static extern void PDEElementSetGState(IntPtr pdeElement, ref PDEGraphicState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementSetMatrix_f")]
		public static extern void PDEElementSetMatrix(IntPtr pdeElement, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementSetClip_f")]
		public static extern void PDEElementSetClip(IntPtr pdeElement, IntPtr pdeClip);
		/// <summary>
		/// Returns a new handle owned by the caller. Edits to the copy do not touch the source
		/// element.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementCopy_f")]
		public static extern IntPtr PDEElementCopy(IntPtr pdeElement, uint flags);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetGState_f")]
		public static extern void PDETextRunSetGState(IntPtr pdeText, int runIndex, ref PDEGraphicState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetTextState_f")]
		public static extern void PDETextRunSetTextState(IntPtr pdeText, int runIndex, ref PDETextState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetFont_f")]
		public static extern void PDETextRunSetFont(IntPtr pdeText, int runIndex, IntPtr font);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetTextMatrix_f")]
		public static extern void PDETextRunSetTextMatrix(IntPtr pdeText, int runIndex, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetStrokeMatrix_f")]
		public static extern void PDETextRunSetStrokeMatrix(IntPtr pdeText, int runIndex, ref ASFixedMatrix matrixP);
		/// <summary>
		/// Inserts text at index, read as a run or a character position according to flags. text is
		/// textLen raw bytes in the font's encoding, and each state struct goes by ref with its own
		/// length argument.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextAdd_f")]
		public static extern void PDETextAdd(IntPtr pdeText, uint flags, int index, IntPtr text, int textLen, IntPtr font, ref PDEGraphicState gstateP, uint gstateLen, ref PDETextState tstateP, uint tstateLen, ref ASFixedMatrix textMatrixP, ref ASFixedMatrix strokeMatrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRemove_f")]
		public static extern void PDETextRemove(IntPtr pdeText, uint flags, int index, int count);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextCreate_f")]
		public static extern IntPtr PDETextCreate();
		/// <summary>
		/// Counterpart of PDEPathGetData: data is ref to the first int of the segment array, and
		/// dataSize is its length in bytes.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathSetData_f")]
		public static extern void PDEPathSetData(IntPtr path, ref int data, uint dataSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathSetPaintOp_f")]
		public static extern void PDEPathSetPaintOp(IntPtr path, uint op);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathCreate_f")]
		public static extern IntPtr PDEPathCreate();
		/// <summary>
		/// buffer is unmanaged memory with the new image data. encodedLen gives its length when
		/// flags mark the data as encoded.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetData_f")]
		public static extern void PDEImageSetData(IntPtr image, uint flags, IntPtr buffer, uint encodedLen);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetDataStm_f")]
		public static extern void PDEImageSetDataStm(IntPtr image, uint flags, ref PDEFilterArray filtersP, IntPtr stm);
		/// <summary>
		/// All struct arguments go by ref, so the caller must supply real PDEColorValue and
		/// PDEFilterArray structs even when they carry no settings.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageCreate_f")]
		public static extern IntPtr PDEImageCreate(ref PDEImageAttrs attrsP, uint attrsSize, ref ASFixedMatrix matrixP, uint flags, IntPtr colorSpace, ref PDEColorValue colorValueP, ref PDEFilterArray filtersP, IntPtr dataStm, IntPtr data, uint encodedLen);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageCreateFromCosObj_f")]
		public static extern IntPtr PDEImageCreateFromCosObj(ref OPAQUE_64_BITS imageObjP, ref ASFixedMatrix matrixP, IntPtr colorSpace, ref PDEColorValue colorValueP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipAddElem_f")]
		public static extern void PDEClipAddElem(IntPtr clip, int addAfterIndex, IntPtr pdeElement);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipRemoveElems_f")]
		public static extern void PDEClipRemoveElems(IntPtr clip, int index, int count);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipCreate_f")]
		public static extern IntPtr PDEClipCreate();
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXObjectCreate_f")]
		public static extern IntPtr PDEXObjectCreate(ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormCreateFromCosObj_f")]
		public static extern IntPtr PDEFormCreateFromCosObj(ref OPAQUE_64_BITS xObjectP, ref OPAQUE_64_BITS resourcesP, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormCreateFromCosObjEx_f")]
		public static extern IntPtr PDEFormCreateFromCosObjEx(ref OPAQUE_64_BITS xObjectP, ref OPAQUE_64_BITS resourcesP, ref ASDoubleMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormGetContent_f")]
		public static extern IntPtr PDEFormGetContent(IntPtr form);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSSetData_f")]
		public static extern void PDEPSSetData(IntPtr ps, IntPtr buffer, uint bufferSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSSetDataStm_f")]
		public static extern void PDEPSSetDataStm(IntPtr ps, IntPtr stm);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSCreate_f")]
		public static extern IntPtr PDEPSCreate(ref PDEPSAttrs attrsP, uint attrsSize, IntPtr dataStm, IntPtr data, uint dataSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPSCreateFromCosObj_f")]
		public static extern IntPtr PDEPSCreateFromCosObj(ref OPAQUE_64_BITS cosObjP);
		/// <summary>
		/// len1, len2 and len3 are the lengths of the three segments of an embedded Type 1 font
		/// program, matching the Length1, Length2 and Length3 stream entries of PDF. widthsP and
		/// encoding are refs to the first elements of caller arrays.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreate_f")]
		public static extern IntPtr PDEFontCreate(ref PDEFontAttrs attrsP, uint attrsSize, int firstChar, int lastChar, ref short widthsP, ref IntPtr encoding, ushort encodingBaseName, IntPtr fontStm, int len1, int len2, int len3);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateFromCosObj_f")]
		public static extern IntPtr PDEFontCreateFromCosObj(ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateFromSysFont_f")]
		public static extern IntPtr PDEFontCreateFromSysFont(IntPtr sysFont, uint flags);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceCreateFromName_f")]
		public static extern IntPtr PDEColorSpaceCreateFromName(ushort name);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceCreateFromCosObj_f")]
		public static extern IntPtr PDEColorSpaceCreateFromCosObj(ref OPAQUE_64_BITS cosObjP);
		/// <summary>
		/// clientID and tag together key the value. The value is stored as an opaque pointer, so
		/// anything it points at must outlive the tag until PDERemoveTag.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEAddTag_f")]
		public static extern void PDEAddTag(IntPtr _object, IntPtr clientID, uint tag, IntPtr value);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEGetTag_f")]
		public static extern IntPtr PDEGetTag(IntPtr _object, IntPtr clientID, uint tag);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDERemoveTag_f")]
		public static extern void PDERemoveTag(IntPtr _object, IntPtr clientID, uint tag);
		/// <summary>
		/// Merges newResP into the resource dictionary at resDictP. Both Cos objects go by ref, and
		/// the document handle tells where new objects belong.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEMergeResourcesDict_f")]
		public static extern void PDEMergeResourcesDict(ref OPAQUE_64_BITS resDictP, IntPtr cosDoc, ref OPAQUE_64_BITS newResP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateCreate_f")]
		public static extern IntPtr PDEExtGStateCreate(ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPlaceCreate_f")]
		public static extern IntPtr PDEPlaceCreate(ushort mcTag, ref OPAQUE_64_BITS cosObjP, ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPlaceSetMCTag_f")]
		public static extern void PDEPlaceSetMCTag(IntPtr pdePlace, ushort mcTag);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPlaceSetDict_f")]
		public static extern void PDEPlaceSetDict(IntPtr pdePlace, ref OPAQUE_64_BITS placeDictP, ushort isInline);
		/// <summary>
		/// Creates a marked-content container with a dictionary given by ref.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerCreate_f")]
		public static extern IntPtr PDEContainerCreate(ushort mcTag, ref OPAQUE_64_BITS cosObjP, ushort isInline);
		/// <summary>
		/// Same entry point as above: the IntPtr overload lets a caller pass IntPtr.Zero when the
		/// container has no dictionary, which a ref struct parameter cannot express.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerCreate_f")]
		public static extern IntPtr PDEContainerCreate(ushort mcTag, IntPtr cosObjP, ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerSetMCTag_f")]
		public static extern void PDEContainerSetMCTag(IntPtr pdeContainer, ushort mcTag);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerSetDict_f")]
		public static extern void PDEContainerSetDict(IntPtr pdeContainer, ref OPAQUE_64_BITS placeDictP, ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContainerSetContent_f")]
		public static extern void PDEContainerSetContent(IntPtr pdeContainer, IntPtr pdeContent);
		/// <summary>
		/// Splits the run that holds character splitLoc into two runs, so the indices of later runs
		/// go up by one.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextSplitRunAt_f")]
		public static extern void PDETextSplitRunAt(IntPtr pdeText, int splitLoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPatternCreate_f")]
		public static extern IntPtr PDEPatternCreate(ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextReplaceChars_f")]
		public static extern void PDETextReplaceChars(IntPtr pdeText, uint flags, int index, IntPtr textBuffer, int numChars);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPurgeCache_f")]
		public static extern void PDEPurgeCache(IntPtr doc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontSubsetNow_f")]
		public static extern void PDEFontSubsetNow(IntPtr font, IntPtr cosDoc);
		/// <summary>
		/// Coordinates are 16.16 fixed-point ints. A segment type that uses fewer points still
		/// needs values for the unused pairs, such as 0. Example: a move to (72, 144) passes
		/// 4718592 and 9437184 as x1 and y1.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEPathAddSegment_f")]
		public static extern void PDEPathAddSegment(IntPtr path, uint segType, int x1, int y1, int x2, int y2, int x3, int y3);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateWithParams_f")]
		public static extern IntPtr PDEFontCreateWithParams(ref PDEFontCreateParamsRec _params);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceCreate_f")]
		public static extern IntPtr PDEColorSpaceCreate(ushort family, ref PDEColorSpaceStruct csStruct);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEColorSpaceGetStruct_f")]
		public static extern void PDEColorSpaceGetStruct(IntPtr cs, ref PDEColorSpaceStruct pdeColorSpaceStruct);
		/// <summary>
		/// pColorValues is ref to the first of numValues fixed-point components; the returned
		/// handle is owned by the caller.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEDeviceNColorsCreate_f")]
		public static extern IntPtr PDEDeviceNColorsCreate(ref int pColorValues, int numValues);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEShadingCreateFromCosObj_f")]
		public static extern IntPtr PDEShadingCreateFromCosObj(ref OPAQUE_64_BITS shadingP, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEGroupCreate_f")]
		public static extern IntPtr PDEGroupCreate();
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEGroupSetContent_f")]
		public static extern void PDEGroupSetContent(IntPtr pdeGroup, IntPtr pdeContent);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateFromSysFontEx_f")]
		public static extern IntPtr PDEFontCreateFromSysFontEx(IntPtr sysFont, uint flags, ushort snapshotName, ref int mmDesignVec);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEClipCopy_f")]
		public static extern IntPtr PDEClipCopy(IntPtr srcClip);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetDecodeArray_f")]
		public static extern void PDEImageSetDecodeArray(IntPtr image, ref int decode, uint decodeSize);
		/// <summary>
		/// annotTypes is ref to the first element of a ushort array, and bbox and dstMatrix go by
		/// ref. Pass real structs even when their values are not needed.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentAddPage_f")]
		public static extern void PDEContentAddPage(IntPtr theContent, int insertAfterIndex, IntPtr containerDoc, IntPtr srcPage, ref ASFixedMatrix dstMatrix, ref ushort annotTypes, int flags, ref ASFixedRect bbox);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontEmbedNowDontSubset_f")]
		public static extern void PDEFontEmbedNowDontSubset(IntPtr font, IntPtr cosDoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetWidthsNow_f")]
		public static extern void PDEFontGetWidthsNow(IntPtr font, IntPtr cosDoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginContainerCreate_f")]
		public static extern IntPtr PDEBeginContainerCreate(ushort mcTag, ref OPAQUE_64_BITS cosObjP, ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginContainerSetMCTag_f")]
		public static extern void PDEBeginContainerSetMCTag(IntPtr pdeBeginContainer, ushort mcTag);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginContainerSetDict_f")]
		public static extern void PDEBeginContainerSetDict(IntPtr pdeBeginContainer, ref OPAQUE_64_BITS pdeBeginContainerDictP, ushort isInline);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskCreateFromCosObj_f")]
		public static extern IntPtr PDESoftMaskCreateFromCosObj(ref OPAQUE_64_BITS cosObjP);
		/// <summary>
		/// Returns a new soft mask owned by the caller. type selects the kind, and pdeForm supplies
		/// the group content the mask is built from.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskCreate_f")]
		public static extern IntPtr PDESoftMaskCreate(IntPtr cosDoc, ePDESoftMaskCreateFlags type, IntPtr pdeForm);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskSetXGroup_f")]
		public static extern void PDESoftMaskSetXGroup(IntPtr pdeSoftMask, IntPtr pdeForm);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskSetBackdropColor_f")]
		public static extern void PDESoftMaskSetBackdropColor(IntPtr pdeSoftMask, ref int pColorValues, int numValues);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskSetTransferFunction_f")]
		public static extern void PDESoftMaskSetTransferFunction(IntPtr pdeSoftMask, OPAQUE_64_BITS cosTransferFunction);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupCreateFromCosObj_f")]
		public static extern IntPtr PDEXGroupCreateFromCosObj(ref OPAQUE_64_BITS cosObjP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupCreate_f")]
		public static extern IntPtr PDEXGroupCreate(IntPtr cosDoc, ePDEXGroupCreateFlags type);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupSetKnockout_f")]
		public static extern void PDEXGroupSetKnockout(IntPtr pdeXGroup, ushort knockout);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupSetIsolated_f")]
		public static extern void PDEXGroupSetIsolated(IntPtr pdeXGroup, ushort isolated);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEXGroupSetColorSpace_f")]
		public static extern void PDEXGroupSetColorSpace(IntPtr pdeXGroup, IntPtr pdeColorSpace);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormSetXGroup_f")]
		public static extern void PDEFormSetXGroup(IntPtr pdeForm, IntPtr pdeXGroup);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateCreateNew_f")]
		public static extern IntPtr PDEExtGStateCreateNew(IntPtr cosDoc);
		/// <summary>
		/// opm is a plain integer mode, not fixed-point, unlike the opacity setters that follow.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetOPM_f")]
		public static extern void PDEExtGStateSetOPM(IntPtr pdeExtGState, int opm);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetOPFill_f")]
		public static extern void PDEExtGStateSetOPFill(IntPtr pdeExtGState, ushort overprint);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetOPStroke_f")]
		public static extern void PDEExtGStateSetOPStroke(IntPtr pdeExtGState, ushort overprint);
		/// <summary>
		/// opacity is 16.16 fixed-point. Example: 75% opacity is 0.75 × 65536 = 49152.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetOpacityFill_f")]
		public static extern void PDEExtGStateSetOpacityFill(IntPtr pdeExtGState, int opacity);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetOpacityStroke_f")]
		public static extern void PDEExtGStateSetOpacityStroke(IntPtr pdeExtGState, int opacity);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetBlendMode_f")]
		public static extern void PDEExtGStateSetBlendMode(IntPtr pdeExtGState, ushort blendMode);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetAIS_f")]
		public static extern void PDEExtGStateSetAIS(IntPtr pdeExtGState, ushort alphaIsShape);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetSoftMask_f")]
		public static extern void PDEExtGStateSetSoftMask(IntPtr pdeExtGState, IntPtr pdeSoftMask);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetSMask_f")]
		public static extern void PDEImageSetSMask(IntPtr image, IntPtr sMask);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetMatteArray_f")]
		public static extern void PDEImageSetMatteArray(IntPtr image, ref int matte, uint numComp);
		/// <summary>
		/// The begin and end markers are separate elements added to content in matching pairs, with
		/// the begin element before its end element.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEEndContainerCreate_f")]
		public static extern IntPtr PDEEndContainerCreate();
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEBeginGroupCreate_f")]
		public static extern IntPtr PDEBeginGroupCreate();
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEEndGroupCreate_f")]
		public static extern IntPtr PDEEndGroupCreate();
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateFromSysFontWithParams_f")]
		public static extern IntPtr PDEFontCreateFromSysFontWithParams(IntPtr sysFont, ref PDEFontCreateFromSysFontParamsRec _params);
		/// <summary>
		/// text holds textLen bytes of glyph ids, and unicodeStr is caller memory of size bytes
		/// that receives the result.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontTranslateGlyphIdsToUnicode_f")]
		public static extern uint PDEFontTranslateGlyphIdsToUnicode(IntPtr font, IntPtr text, uint textLen, IntPtr unicodeStr, uint size);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetTK_f")]
		public static extern void PDEExtGStateSetTK(IntPtr pdeExtGState, ushort bk);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetState_f")]
		public static extern void PDETextRunSetState(IntPtr pdeText, int runIndex, ref PDETextState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateFromSysFontAndEncoding_f")]
		public static extern IntPtr PDEFontCreateFromSysFontAndEncoding(IntPtr sysFont, IntPtr sysEnc, ushort useThisBaseFont, uint createFlags);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontGetCreateNeedFlags_f")]
		public static extern uint PDEFontGetCreateNeedFlags(IntPtr font);
		/// <summary>
		/// Embedding variants: PDEFontSubsetNow embeds a subset, PDEFontEmbedNowDontSubset embeds
		/// without subsetting, and this call leaves the choice to the native side.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontEmbedNow_f")]
		public static extern void PDEFontEmbedNow(IntPtr font, IntPtr cosDoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateWidthsNow_f")]
		public static extern void PDEFontCreateWidthsNow(IntPtr font, IntPtr cosDoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontCreateToUnicodeNow_f")]
		public static extern void PDEFontCreateToUnicodeNow(IntPtr font, IntPtr cosDoc);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEImageSetColorSpace_f")]
		public static extern void PDEImageSetColorSpace(IntPtr image, IntPtr space);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEExtGStateSetSA_f")]
		public static extern void PDEExtGStateSetSA(IntPtr pdeExtGState, ushort strokeAdjust);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDESoftMaskCreateFromName_f")]
		public static extern IntPtr PDESoftMaskCreateFromName(ushort name);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRunSetMatrix_f")]
		public static extern void PDETextRunSetMatrix(IntPtr pdeText, int runIndex, ref ASFixedMatrix matrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementSetOCMD_f")]
		public static extern void PDEElementSetOCMD(IntPtr elem, IntPtr pdOCMD);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEElementRemoveOCMD_f")]
		public static extern void PDEElementRemoveOCMD(IntPtr elem);
		/// <summary>
		/// Flattens optional content in the content object against the given context. The ushort
		/// result reports the outcome.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEContentFlattenOC_f")]
		public static extern ushort PDEContentFlattenOC(IntPtr content, IntPtr context);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontSetSysFont_f")]
		public static extern void PDEFontSetSysFont(IntPtr pdeFont, IntPtr sysFont);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFontSetSysEncoding_f")]
		public static extern void PDEFontSetSysEncoding(IntPtr pdeFont, IntPtr sysEnc);
		/// <summary>
		/// Creates a standalone text item owned by the caller, from text bytes, a font and three
		/// states each passed by ref with its length; add it to a text object with PDETextAddItem.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemCreate_f")]
		public static extern IntPtr PDETextItemCreate(IntPtr text, uint textLen, IntPtr font, ref PDEGraphicState gStateP, uint gStateLen, ref PDETextState textStateP, uint textStateLen, ref ASFixedMatrix textMatrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemSetFont_f")]
		public static extern void PDETextItemSetFont(IntPtr textItem, IntPtr font);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemSetTextMatrix_f")]
		public static extern void PDETextItemSetTextMatrix(IntPtr textItem, ref ASFixedMatrix textMatrixP);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemSetTextState_f")]
		public static extern void PDETextItemSetTextState(IntPtr textItem, ref PDETextState textStateP, uint textStateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemSetGState_f")]
		public static extern void PDETextItemSetGState(IntPtr textItem, ref PDEGraphicState stateP, uint stateSize);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemReplaceText_f")]
		public static extern void PDETextItemReplaceText(IntPtr textItem, IntPtr newText, uint newTextLen);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemReplaceChars_f")]
		public static extern void PDETextItemReplaceChars(IntPtr textItem, uint charIndex, IntPtr newChar, uint newCharLen);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextItemRemoveChars_f")]
		public static extern void PDETextItemRemoveChars(IntPtr textItem, uint charOffset, uint count);
		/// <summary>
		/// addIndex is int here while PDETextRemoveItems takes uint index and count, so convert
		/// with care when using one index for both.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextAddItem_f")]
		public static extern void PDETextAddItem(IntPtr text, int addIndex, IntPtr textItem);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDETextRemoveItems_f")]
		public static extern void PDETextRemoveItems(IntPtr text, uint index, uint count);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormSetContent_f")]
		public static extern void PDEFormSetContent(IntPtr form, IntPtr content);
		/// <summary>
		/// Returns a new form handle owned by the caller, so edits to the clone do not change the
		/// source form.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormCreateClone_f")]
		public static extern IntPtr PDEFormCreateClone(IntPtr form);
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEFormGetBBox_f")]
		public static extern void PDEFormGetBBox(IntPtr form, ref ASFixedRect bboxP);
		/// <summary>
		/// Calls enumProc once for each system font the native side lists. The delegate must stay
		/// reachable for the whole call.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEnumSysFonts_f")]
		public static extern void PDEnumSysFonts(PDSysFontEnumProc enumProc, IntPtr clientData);
		/// <summary>
		/// Embeds the system font behind a PDE font into the Cos document, with flags selecting
		/// how.
		/// </summary>
		[DllImport(@"CommonLookGA.api",EntryPoint="PDEmbedSysFontForPDEFont_f")]
		public static extern void PDEmbedSysFontForPDEFont(IntPtr font, uint flags, IntPtr cosDoc);
	}
}
