/*
 * Declares managed delegate types whose parameter lists match native callback signatures. A C#
 * method wrapped in one of these delegates can be handed to native code as a function pointer,
 * either through marshalling or by storing it in a record struct from the Structs namespace. When
 * native code calls back, raw pointers and handles arrive as IntPtr, 64-bit opaque object values
 * arrive by value as OPAQUE_64_BITS, and ref parameters arrive as pointers to records. The file
 * keeps no state. Every user shares one rule: a delegate instance given to native code must stay
 * reachable from managed code for as long as native code may call it, otherwise the garbage
 * collector can reclaim it and the function pointer becomes invalid.
 */
using System;
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    /// <summary>
    /// The message, replacement text and extra-information arguments are IntPtr rather than string,
    /// so the callback gets raw native pointers and must convert them itself. Any of them may be
    /// IntPtr.Zero, so check before calling a conversion such as Marshal.PtrToStringAnsi.
    /// </summary>
    public delegate void ASReportProc(short reportType, int errorCode, IntPtr message, IntPtr replacementText, IntPtr moreInfo, IntPtr reportProcData);
    /// <summary>
    /// data points to native memory of nData bytes. Copying it out with Marshal.Copy into a managed
    /// array of exactly nData bytes keeps reads inside the block. The Int32 result goes back to
    /// native code unchanged.
    /// </summary>
    public delegate int ASStmProc(IntPtr data, int nData, IntPtr clientData);
    /// <summary>
    /// The parameter is named _params because params is a reserved C# keyword. The returned IntPtr
    /// goes to native code, so it must point at memory that is still valid after the callback
    /// returns, not at a managed buffer that is only pinned for the call.
    /// </summary>
    public delegate IntPtr ASTextEvalProc(IntPtr _params);
    /// <summary>
    /// The action value is taken and returned by value as OPAQUE_64_BITS, so no pointer or native
    /// allocation is involved in passing it either way.
    /// </summary>
    public delegate OPAQUE_64_BITS AVActionCopyProc(IntPtr actionHandlerObj, IntPtr fromDoc, OPAQUE_64_BITS anAction, IntPtr toDoc);
    /// <summary>
    /// ref OPAQUE_64_BITS marshals as a pointer to the first of numActions values. The delegate
    /// sees only that first element as a ref, so reading the others needs unsafe stepping such as
    /// Unsafe.Add up to numActions - 1. When numActions is 0, the ref must not be read.
    /// </summary>
    public delegate UInt16 AVActionDoPropertiesExProc(IntPtr actionHandlerObj, IntPtr doc, ref OPAQUE_64_BITS actions, UInt32 numActions);
    public delegate void AVActionDoPropertiesProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr doc);
    public delegate UInt16 AVActionEnumProc(UInt16 type, IntPtr userName, IntPtr clientData);
    public delegate void AVActionFillActionDictProc(IntPtr actionHandlerObj, OPAQUE_64_BITS actionDict, IntPtr doc);
    /// <summary>
    /// This delegate and the GetInstructions, GetStringOneText and GetStringTwoText variants below
    /// receive a native buffer pointer and its length. Writes made through Marshal must stay within
    /// bufLen bytes, and when bufLen is 0 nothing may be written. The Int32 result is returned to
    /// native code as is.
    /// </summary>
    public delegate Int32 AVActionGetButtonTextProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr buffer, Int32 bufLen, IntPtr doc);
    public delegate void AVActionGetDetailsProc(IntPtr actionHandlerObj, IntPtr doc, OPAQUE_64_BITS action, IntPtr details);
    public delegate Int32 AVActionGetInstructionsProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr buffer, Int32 bufLen, IntPtr doc);
    public delegate Int32 AVActionGetStringOneTextProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr buffer, Int32 bufLen, IntPtr doc);
    public delegate Int32 AVActionGetStringTwoTextProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr buffer, Int32 bufLen, IntPtr doc);
    /// <summary>
    /// Has the same first three parameters as AVActionPerformProc plus a context record passed by
    /// reference. A handler that implements both forms can forward this one to the plain form by
    /// dropping the context.
    /// </summary>
    public delegate void AVActionPerformExProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr doc, ref AVActionContextRec context);
    public delegate void AVActionPerformProc(IntPtr actionHandlerObj, OPAQUE_64_BITS action, IntPtr doc);
    /// <summary>
    /// The Ex form bundles the hit information into AVAdjustCursorParamsRec, while the plain form
    /// below passes xHit and yHit as separate Int32 values.
    /// </summary>
    public delegate UInt16 AVAnnotHandlerAdjustCursorExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, ref AVAdjustCursorParamsRec _params);
    public delegate UInt16 AVAnnotHandlerAdjustCursorProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, Int32 xHit, Int32 yHit);
    public delegate void AVAnnotHandlerAppearanceDrawingProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS annot, IntPtr pageView, ref AVRect annotRect, ref AVRect updateRect);
    public delegate UInt16 AVAnnotHandlerCanPerformOpProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS annot, IntPtr pageView, Int16 annotOp, ref AVAnnotOpDataRec opData);
    public delegate OPAQUE_64_BITS AVAnnotHandlerCopyProc(ref AVAnnotHandlerRec annotHandler, IntPtr fromDoc, OPAQUE_64_BITS anAnnot, IntPtr toDoc);
    public delegate void AVAnnotHandlerCursorEnterProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerCursorExitProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerDeleteInfoProc(ref AVAnnotHandlerRec avanh, ref AVAnnotHandlerInfoRec info);
    public delegate UInt16 AVAnnotHandlerDoClickExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS hitAnnot, IntPtr pageView, ref AVClickParamsRec clickParams);
    public delegate UInt16 AVAnnotHandlerDoClickProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS hitAnnot, IntPtr pageView, Int32 xHit, Int32 yHit, Int16 flags, Int16 clickNo);
    public delegate UInt16 AVAnnotHandlerDoKeyDownExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS annot, IntPtr pageView, UInt16 key, Int16 flags);
    public delegate UInt16 AVAnnotHandlerDoKeyDownProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, UInt16 key, Int16 flags);
    public delegate void AVAnnotHandlerDoPropertiesExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerDoPropertiesProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr doc);
    public delegate void AVAnnotHandlerDrawExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, ref AVRect updateRect);
    public delegate void AVAnnotHandlerDrawProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate UInt16 AVAnnotHandlerEnumProc(ref AVAnnotHandlerRec annotHandler, IntPtr clientData);
    /// <summary>
    /// Unlike most annotation-handler delegates above, this one and several below take the handler
    /// as a bare IntPtr instead of ref AVAnnotHandlerRec. The callback must read the record itself,
    /// for example with Marshal.PtrToStructure, if it needs its fields.
    /// </summary>
    public delegate UInt16 AVAnnotHandlerGetAccessibilityStringProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, Int32 pageNum, Int16 strType, IntPtr accString);
    /// <summary>
    /// tabToAnnot and tabToPageNo are ref parameters, so the callback can hand back an annotation
    /// value and a page number through them in addition to the UInt16 return.
    /// </summary>
    public delegate UInt16 AVAnnotHandlerGetAnnotInTabOrderProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView, UInt32 tabOrder, ref OPAQUE_64_BITS tabToAnnot, ref Int32 tabToPageNo);
    public delegate void AVAnnotHandlerGetAnnotViewBBoxProc(ref AVAnnotHandlerRec annotHandler, IntPtr pageView, OPAQUE_64_BITS anAnnot, ref AVRect bbox);
    /// <summary>
    /// flags and appearanceData are both passed by ref. The callback receives pointers and can
    /// return results through them besides the UInt16 result.
    /// </summary>
    public delegate UInt16 AVAnnotHandlerGetAppearanceExProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, ref UInt32 flags, IntPtr pageView, ref AVAnnotAppearanceData appearanceData);
    public delegate UInt16 AVAnnotHandlerGetAppearanceProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS annot, ref UInt32 flags, IntPtr pageView, ref OPAQUE_64_BITS apprObj);
    public delegate Int32 AVAnnotHandlerGetAuxIconCountProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    /// <summary>
    /// The returned IntPtr goes to native code unchanged, so whatever it points at must remain
    /// valid after the callback returns. A pointer into a managed array would have to stay pinned
    /// that long.
    /// </summary>
    public delegate IntPtr AVAnnotHandlerGetAuxIconsProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate UInt32 AVAnnotHandlerGetFlagsProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot);
    public delegate IntPtr AVAnnotHandlerGetInfoProc(ref AVAnnotHandlerRec avanh);
    public delegate Int32 AVAnnotHandlerGetLayerExProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate Int32 AVAnnotHandlerGetLayerProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot);
    public delegate UInt16 AVAnnotHandlerGetTypeProc(ref AVAnnotHandlerRec annotHandler);
    public delegate UInt16 AVAnnotHandlerNewProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerNotifyAnnotAddedToSelectionProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerNotifyAnnotRemovedFromSelectionProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS anAnnot, IntPtr pageView);
    public delegate void AVAnnotHandlerNotifyDestroyProc(ref AVAnnotHandlerRec annotHandler);
    public delegate UInt16 AVAnnotHandlerPerformOpProc(ref AVAnnotHandlerRec annotHandler, OPAQUE_64_BITS annot, IntPtr pageView, Int16 annotOp, ref AVAnnotOpDataRec opData);
    public delegate void AVAnnotHandlerPostDrawProc(IntPtr annotHandler, OPAQUE_64_BITS anAnnot, ref UInt32 flags, IntPtr pageView, ref AVRect updateRect);
    public delegate UInt16 AVAnnotHandlerPtInAnnotViewBBoxProc(ref AVAnnotHandlerRec annotHandler, IntPtr pageView, OPAQUE_64_BITS anAnnot, Int32 xHit, Int32 yHit);
    public delegate UInt16 AVAuxDataPerformProc(UInt16 auxDataType, IntPtr auxData, Int32 auxDataLen, IntPtr avDoc);
    public delegate UInt16 AVCmdHandlerInitProc(UInt16 handlerName);
    public delegate void AVCmdHandlerTermProc(UInt16 handlerName);
    /// <summary>
    /// The AVCommand procs take the command as IntPtr and return Int16 rather than UInt16, so a
    /// handler that computes its result as an enum must cast it to short.
    /// </summary>
    public delegate Int16 AVCommandCancelProc(IntPtr cmd);
    public delegate void AVCommandCreatedProc(IntPtr cmd);
    public delegate void AVCommandDestroyProc(IntPtr cmd);
    public delegate void AVCommandGetProc(IntPtr cmd, IntPtr theCab);
    public delegate Int16 AVCommandPostflightFileProc(IntPtr cmd, IntPtr doc);
    public delegate Int16 AVCommandPostflightSequenceProc(IntPtr cmd);
    public delegate Int16 AVCommandPreflightFileProc(IntPtr cmd, IntPtr doc);
    public delegate Int16 AVCommandPreflightSequenceProc(IntPtr cmd);
    public delegate Int16 AVCommandResetProc(IntPtr cmd);
    public delegate Int16 AVCommandSetProc(IntPtr cmd, IntPtr cab);
    public delegate Int16 AVCommandShowDialogProc(IntPtr cmd);
    public delegate Int16 AVCommandWorkProc(IntPtr cmd);
    public delegate UInt16 AVComputeEnabledProc(IntPtr data);
    public delegate UInt16 AVComputeMarkedProc(IntPtr data);
    public delegate IntPtr AVComputeTooltipProc(IntPtr data, UInt16 enabled);
    public delegate UInt16 AVComputeVisibleProc(IntPtr data);
    public delegate void AVContextMenuAdditionProc(UInt16 menuName, IntPtr menu, IntPtr menuData, IntPtr clientData);
    public delegate Int16 AVConversionConvertFromPDFProc(IntPtr inSettings, UInt32 flags, IntPtr inPDDoc, IntPtr outPath, ref ASFileSysRec outFileSys, ref AVStatusMonitorProcsRec statusMonitor, IntPtr clientData);
    public delegate Int16 AVConversionConvertStreamFromPDFProc(IntPtr inSettings, UInt32 flags, IntPtr inPDDoc, IntPtr stream, IntPtr metaData, ref AVStatusMonitorProcsRec statusMonitor, IntPtr clientData);
    public delegate Int16 AVConversionConvertStreamFromStructNodeProc(IntPtr inSettings, UInt32 flags, IntPtr inStructNode, IntPtr stream, IntPtr metaData, ref AVStatusMonitorProcsRec statusMonitor, IntPtr clientData);
    public delegate Int16 AVConversionConvertStreamToPDFProc(IntPtr inSettings, UInt32 flags, IntPtr stream, IntPtr metaData, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor, IntPtr clientData);
    public delegate Int16 AVConversionConvertToPDFProc(IntPtr inSettings, UInt32 flags, IntPtr inPath, ref ASFileSysRec inFileSys, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor, IntPtr clientData);
    /// <summary>
    /// uniqueID is marshalled from a native char pointer into a managed string using the ANSI code
    /// page. The callback works on that managed string, so nothing it does to it reaches native
    /// memory. The IntPtr result is handed back to the native caller.
    /// </summary>
    public delegate IntPtr AVConversionDefaultSettingsProc([In, MarshalAs(UnmanagedType.LPStr)] string uniqueID, IntPtr clientData);
    public delegate UInt16 AVConversionFromPDFEnumProc(ref AVConversionFromPDFHandlerRec handler, IntPtr data);
    public delegate void AVConversionParamDescProc(IntPtr settings, IntPtr paramDesc, IntPtr clientData);
    public delegate UInt16 AVConversionSettingsDialogProc(IntPtr settings, IntPtr clientData);
    public delegate UInt16 AVConversionToPDFEnumProc(ref AVConversionToPDFHandlerRec handler, IntPtr data);
    public delegate UInt16 AVDocEnumProc(IntPtr doc, IntPtr clientData);
    public delegate Int16 AVDocPermReqProc(IntPtr doc, UInt32 obj, UInt32 opr);
    /// <summary>
    /// quads is ref IntPtr, so the callback stores a pointer for the native caller there. Like any
    /// returned pointer, it must outlive the callback. The UInt32 result travels back alongside it.
    /// </summary>
    public delegate UInt32 AVDocSelectionAcquireQuadsProc(IntPtr doc, IntPtr data, Int32 pageNum, ref IntPtr quads);
    public delegate IntPtr AVDocSelectionAddedToSelectionProc(IntPtr doc, IntPtr curData, IntPtr addData, UInt16 highlight);
    public delegate UInt16 AVDocSelectionCanCopyProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionCanCutProc(IntPtr doc, IntPtr data);
    public delegate UInt16 AVDocSelectionCanDeleteProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionCanPasteFromPlatformProc(IntPtr doc);
    public delegate UInt16 AVDocSelectionCanPasteProc(IntPtr doc);
    public delegate UInt16 AVDocSelectionCanPropertiesProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionCanSelectAllProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionCopyProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionCutProc(IntPtr doc, IntPtr data);
    public delegate UInt16 AVDocSelectionDeleteProc(IntPtr doc, IntPtr selData);
    /// <summary>
    /// enumProc is a delegate-typed parameter, so the marshaller wraps the incoming native function
    /// pointer as an AVSelectionPageRangeEnumProc. The callback can invoke it directly, passing
    /// doc, clientData and a first and last page number.
    /// </summary>
    public delegate void AVDocSelectionEnumPageRangesProc(IntPtr doc, IntPtr selectionData, AVSelectionPageRangeEnumProc enumProc, IntPtr clientData);
    /// <summary>
    /// proc is marshalled the same way into an AVSelectionEnumProc that the callback can invoke
    /// directly.
    /// </summary>
    public delegate void AVDocSelectionEnumSelectionProc(IntPtr doc, IntPtr data, AVSelectionEnumProc proc, IntPtr clientData);
    public delegate UInt16 AVDocSelectionGetAVRectProc(IntPtr doc, Int32 pageNo, ref AVRect rect, IntPtr data);
    public delegate UInt16 AVDocSelectionGetSelectionTypeProc(IntPtr doc, IntPtr data);
    /// <summary>
    /// Takes no arguments, so its result can only come from state the implementing code keeps
    /// itself.
    /// </summary>
    public delegate UInt16 AVDocSelectionGetTypeProc();
    public delegate void AVDocSelectionGettingSelectionProc(IntPtr doc, IntPtr selData, UInt16 highlight);
    public delegate void AVDocSelectionHighlightSelectionExProc(IntPtr doc, IntPtr pageView, IntPtr data);
    public delegate void AVDocSelectionHighlightSelectionProc(IntPtr doc, IntPtr data);
    public delegate UInt16 AVDocSelectionKeyDownProc(IntPtr doc, IntPtr data, UInt16 key, Int16 flags);
    public delegate void AVDocSelectionLosingSelectionProc(IntPtr doc, IntPtr selData, UInt16 highlight);
    public delegate IntPtr AVDocSelectionPasteFromPlatformProc(IntPtr doc);
    public delegate void AVDocSelectionPasteProc(IntPtr doc);
    public delegate void AVDocSelectionPropertiesProc(IntPtr doc, IntPtr selData);
    public delegate IntPtr AVDocSelectionRemovedFromSelectionProc(IntPtr doc, IntPtr curData, IntPtr remData, UInt16 highlight);
    public delegate IntPtr AVDocSelectionSelectAllProc(IntPtr doc, IntPtr selData);
    public delegate UInt16 AVDocSelectionShowMenuProc(IntPtr doc, IntPtr data, Int32 x, Int32 y);
    public delegate void AVDocSelectionShowSelectionProc(IntPtr doc, IntPtr data);
    /// <summary>
    /// utf16Vals follows the same pointer-to-first-element rule as the ref array above, with
    /// numUTF16Vals elements. For example, U+1F600 lies outside the Basic Multilingual Plane and is
    /// encoded in UTF-16 as a surrogate pair, so numUTF16Vals is 2 and the second unit is read with
    /// Unsafe.Add(ref utf16Vals, 1).
    /// </summary>
    public delegate UInt16 AVDocSelectionUnicodeKeyDownProc(IntPtr doc, IntPtr data, UInt32 numUTF16Vals, ref UInt16 utf16Vals, Int16 flags);
    public delegate void AVExecuteProc(IntPtr data);
    /// <summary>
    /// Each icon-handler delegate takes the bundle record by reference, so native code passes a
    /// pointer to a _t_AVIconBundleRec6 on every call.
    /// </summary>
    public delegate UInt32 AVIconHandlerGetFlagsProc(ref _t_AVIconBundleRec6 bundle);
    public delegate void AVIconHandlerMeasureProc(ref _t_AVIconBundleRec6 bundle, ref Int32 w, ref Int32 h);
    public delegate IntPtr AVIconHandlerOpenStmProc(ref _t_AVIconBundleRec6 bundle, Int16 colorFormat);
    public delegate void AVIconHandlerReleaseProc(ref _t_AVIconBundleRec6 bundle);
    /// <summary>
    /// The returned IntPtr follows the same lifetime rule as other pointer results: it must stay
    /// valid after the callback returns.
    /// </summary>
    public delegate IntPtr AVIconHandlerResizeProc(ref _t_AVIconBundleRec6 bundle, Int32 width, Int32 height);
    public delegate void AVIdleProc(IntPtr clientData);
    public delegate UInt16 AVMenuItemPredicate(IntPtr menuItem, IntPtr clientData);
    public delegate UInt16 AVMenuPredicate(IntPtr menu, IntPtr clientData);
    public delegate void AVNotifyTooltipProc(IntPtr data);
    public delegate UInt16 AVOpenSaveDialogSettingsComputeEnabledProc(ref AVFileFilterRec currentFilter, IntPtr data);
    public delegate void AVOpenSaveDialogSettingsExecuteProc(ref AVFileFilterRec currentFilter, IntPtr data);
    public delegate UInt16 AVPageViewClickProc(IntPtr pageView, Int32 x, Int32 y, Int16 flags, Int16 clickNo, IntPtr data);
    public delegate UInt16 AVPageViewCursorProc(IntPtr pageView, Int32 x, Int32 y, IntPtr data);
    public delegate void AVPageViewDrawProc(IntPtr pageView, ref AVRect updateRect, IntPtr data);
    public delegate UInt16 AVPageViewKeyDownProc(IntPtr pageView, UInt16 keyCode, Int16 flags, IntPtr data);
    public delegate void AVRegisterCommandsProc(UInt16 handlerName);
    public delegate UInt16 AVSelectionEnumProc(IntPtr doc, IntPtr clientData, IntPtr aSelectedObject);
    public delegate UInt16 AVSelectionPageRangeEnumProc(IntPtr doc, IntPtr clientData, Int32 firstPage, Int32 lastPage);
    public delegate void AVSetFocusProc(IntPtr clientData);
    public delegate void AVSetMessageProc(IntPtr msg, IntPtr clientData);
    public delegate void AVSimpleSelDataDestroyProc(IntPtr selObj);
    public delegate void AVSimpleSelDeHiliteProc(IntPtr selObj, IntPtr doc);
    public delegate void AVSimpleSelHiliteProc(IntPtr selObj, IntPtr doc);
    /// <summary>
    /// buf holds bufLen bytes in the form given by format. The callback gets only a pointer, so any
    /// data needed after it returns must be copied out first, for example with Marshal.Copy.
    /// </summary>
    public delegate void AVTextCopyProc(UInt16 format, IntPtr buf, Int32 bufLen, IntPtr clientData);
    public delegate UInt16 AVToolButtonEnumProc(IntPtr button, IntPtr clientData);
    public delegate void AVToolDestroyProc(ref AVToolRec tool);
    public delegate UInt16 AVToolEnumProc(ref AVToolRec tool, IntPtr clientData);
    public delegate IntPtr AVToolGetLabelIconProc(ref AVToolRec tool);
    public delegate void AVToolGetLabelProc(ref AVToolRec tool, IntPtr label);
    public delegate void AVToolGetToolTipProc(ref AVToolRec tool, IntPtr tip);
    /// <summary>
    /// name is marshalled from an ANSI char pointer the same way as uniqueID above. The transition
    /// dictionary value arrives by value as OPAQUE_64_BITS.
    /// </summary>
    public delegate void AVTransHandlerCompleteTransDictProc(ref AVTransHandlerRec avth, [In, MarshalAs(UnmanagedType.LPStr)] string name, OPAQUE_64_BITS transDict);
    public delegate void AVTransHandlerDoPropertiesProc(ref AVTransHandlerRec avth, [In, MarshalAs(UnmanagedType.LPStr)] string name, OPAQUE_64_BITS trans);
    public delegate UInt16 AVTransHandlerEnumProc(ref AVTransHandlerRec avth, IntPtr vClientData);
    /// <summary>
    /// srcTP and dstTP are two separate ref records, so native code passes two pointers. duration
    /// is an Int32 passed by value.
    /// </summary>
    public delegate void AVTransHandlerExecuteProc(ref AVTransHandlerRec avth, OPAQUE_64_BITS trans, ref AVTransitionPortRec srcTP, ref AVTransitionPortRec dstTP, Int32 duration);
    /// <summary>
    /// Like the selection GetType delegate, this takes no arguments, so any enabled state it
    /// reports must come from the implementer's own state.
    /// </summary>
    public delegate UInt16 AVTransHandlerGetBiDirEnabledProc();
    public delegate Int32 AVTransHandlerGetButtonTextProc(ref AVTransHandlerRec avth, IntPtr buffer, Int32 bufLen);
    public delegate Int32 AVTransHandlerGetInstructionsProc(ref AVTransHandlerRec avth, IntPtr buffer, Int32 bufLen);
    public delegate void AVTransHandlerGetItemDirectionUINameProc(ref AVTransHandlerRec avth, Int32 item, IntPtr buffer);
    public delegate UInt16 AVTransHandlerGetItemNameProc(ref AVTransHandlerRec avth, Int32 item);
    public delegate Int32 AVTransHandlerGetItemUINameProc(ref AVTransHandlerRec avth, Int32 item, IntPtr buffer, Int32 bufLen);
    public delegate UInt16 AVTransHandlerGetNameProc(ref AVTransHandlerRec avth, OPAQUE_64_BITS trans);
    public delegate UInt16 AVTransHandlerGetSmoothActionEnabledProc();
    public delegate Int32 AVTransHandlerGetStringOneTextProc(ref AVTransHandlerRec avth, IntPtr buffer, Int32 bufLen);
    public delegate Int32 AVTransHandlerGetStringTwoTextProc(ref AVTransHandlerRec avth, IntPtr buffer, Int32 bufLen);
    public delegate UInt16 AVTransHandlerGetTypeProc(ref AVTransHandlerRec avth);
    public delegate Int32 AVTransHandlerGetUINameProc(ref AVTransHandlerRec avth, OPAQUE_64_BITS trans, IntPtr buffer, Int32 bufLen);
    public delegate void AVTransHandlerInitTransDictProc(ref AVTransHandlerRec avth, OPAQUE_64_BITS transDict);
    /// <summary>
    /// bUndo is UInt16 and can hold any value from 0 to 65535. If it is used as a flag, test it
    /// against zero rather than comparing it with 1.
    /// </summary>
    public delegate void AVUndoBeginEndProc(IntPtr doc, UInt16 bUndo);
    public delegate UInt16 AVUndoExecuteProc(IntPtr undo);
    public delegate void AVUndoGetTitleProc(IntPtr undo, IntPtr title);
    public delegate void AVUndoReleaseProc(IntPtr undo);
    public delegate UInt16 AVUndoVerifyProc(IntPtr undo);
    public delegate void AVWindowAdjustCursorProc(IntPtr win, Int32 x, Int32 y);
    public delegate UInt16 AVWindowCanPerformEditOpProc(IntPtr win, UInt16 editOp);
    public delegate void AVWindowDestroyPlatformThingProc(IntPtr win, IntPtr platformThing);
    public delegate void AVWindowDidActivateProc(IntPtr win);
    public delegate void AVWindowDidBecomeKeyProc(IntPtr win);
    public delegate void AVWindowDidCloseProc(IntPtr win);
    public delegate void AVWindowDidCollapseProc(IntPtr win);
    public delegate void AVWindowDidMaximizeProc(IntPtr win);
    public delegate void AVWindowDidMoveProc(IntPtr win, ref AVRect newFrame);
    public delegate void AVWindowDidResizeProc(IntPtr win, ref AVRect newFrame);
    public delegate void AVWindowDrawProc(IntPtr win, ref AVRect rect);
    /// <summary>
    /// key is a single byte here, unlike the UInt16 key codes in the DoKeyDown and selection
    /// KeyDown delegates above, so only values 0 to 255 can arrive.
    /// </summary>
    public delegate void AVWindowKeyDownProc(IntPtr win, byte key, IntPtr platformEvent);
    public delegate void AVWindowMouseDownProc(IntPtr win, Int32 x, Int32 y, IntPtr platformEvent);
    public delegate void AVWindowPerformEditOpProc(IntPtr win, UInt16 editOp);
    public delegate UInt16 AVWindowWillBeResizedProc(IntPtr win, ref AVRect newFrame);
    public delegate UInt16 AVWindowWillCloseProc(IntPtr win, UInt16 quitting);
    public delegate void AVWindowWillDeactivateProc(IntPtr win);
    public delegate void AVWindowWillResignKeyProc(IntPtr win);

    // Command (Tool) callbacks
    public delegate void ActivateProcType(ref AVToolRec tool, UInt16 persistent);
    public delegate UInt16 AdjustCursorProcType(ref AVToolRec tool, IntPtr pageView, Int32 x, Int32 y);
    /// <summary>
    /// dest and src are raw native pointers with their sizes given separately. Writes into dest
    /// must stay within dstSize bytes, and reads from src within srcLength bytes. genNumber and
    /// objNumber arrive as unsigned 32-bit values.
    /// </summary>
    public delegate Int32 CosCryptStringProc(IntPtr dP, UInt16 filterName, IntPtr dest, IntPtr src, Int32 dstSize, Int32 srcLength, UInt32 genNumber, UInt32 objNumber);
    /// <summary>
    /// fileOffset is Int32, whose maximum is 2,147,483,647, so an offset such as 3,000,000,000
    /// cannot be represented here. The 64-bit variant below carries offsets past that limit.
    /// </summary>
    public delegate UInt16 CosDocEnumEOFsProc(IntPtr cosDoc, Int32 fileOffset, IntPtr clientData);
    /// <summary>
    /// Same shape as CosDocEnumEOFsProc except that fileOffset is Int64, so offsets beyond 2 GiB
    /// arrive intact.
    /// </summary>
    public delegate UInt16 CosDocEnumEOFsProc64(IntPtr cosDoc, Int64 fileOffset, IntPtr clientData);
    /// <summary>
    /// Both obj and value arrive by value as OPAQUE_64_BITS. The UInt16 result returns to native
    /// code on each call.
    /// </summary>
    public delegate UInt16 CosObjEnumProc(OPAQUE_64_BITS obj, OPAQUE_64_BITS value, IntPtr clientData);
}
