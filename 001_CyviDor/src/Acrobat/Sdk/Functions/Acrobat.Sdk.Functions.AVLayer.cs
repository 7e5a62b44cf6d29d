/*
 * Declares static P/Invoke entry points into a native library so managed code can drive the viewer
 * layer: documents, page views, menus, toolbars, tools, windows, commands, conversion, undo and
 * preferences. Each entry point is the C# method name followed by _f, and the class holds no
 * fields, so nothing is kept on the managed side between calls. Native objects travel as opaque
 * IntPtr handles: one call returns a handle and others take it, for example a document handle
 * yields its page view, window or PDDoc. Strings marked LPStr are copied into temporary
 * null-terminated ANSI buffers for one call. Records go by ref, and callbacks go as delegates from
 * the Callbacks namespace; the caller must keep any delegate reachable for as long as native code
 * may invoke it.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Structs;
using System;
using System.Runtime.InteropServices;
namespace CyviDor.Acrobat.Sdk.Functions
{
    /// <summary>
    /// Set of methods that interact unmanaged Adobe
    /// </summary>

    public static class AVLayer
    {
        /// <summary>
        /// Takes the handler as an opaque IntPtr, such as the one AVAppGetActionHandlerByType
        /// returns. The UInt16 result arrives as a raw 16-bit value for the caller to interpret.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVActionHandlerGetType_f")]
        extern public static UInt16 AVActionHandlerGetType (IntPtr handler);
        /// <summary>
        /// The name comes back as a bare IntPtr, so the marshaler neither copies nor frees that
        /// memory. Reading the text from it, and any release, is left to the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVActionHandlerGetUIName_f")]
        extern public static IntPtr AVActionHandlerGetUIName (IntPtr handler);
        /// <summary>
        /// The procs record is returned as a raw address. Reading it means copying it with
        /// Marshal.PtrToStructure into the matching struct, and edits to that managed copy do not
        /// reach native memory.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVActionHandlerGetProcs_f")]
        extern public static IntPtr AVActionHandlerGetProcs (IntPtr handler);
        /// <summary>
        /// Each LPStr argument is converted to a temporary null-terminated ANSI buffer that lives
        /// only for the call, and a null string arrives as a null pointer. Characters the current
        /// ANSI code page cannot represent are replaced during conversion. beep is a UInt16, so the
        /// caller passes 0 or 1 explicitly, since C# has no implicit bool-to-UInt16 conversion.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlert_f")]
        extern public static Int32 AVAlert (Int32 iconType, [MarshalAs(UnmanagedType.LPStr)][In] string msg, [MarshalAs(UnmanagedType.LPStr)][In] string button1, [MarshalAs(UnmanagedType.LPStr)][In] string button2, [MarshalAs(UnmanagedType.LPStr)][In] string button3, UInt16 beep);
        /// <summary>
        /// [In] prevents any copy back, so the managed string is unchanged after the call whatever
        /// native code does with its buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertNote_f")]
        extern public static void AVAlertNote ([MarshalAs(UnmanagedType.LPStr)][In] string msg);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertConfirm_f")]
        extern public static UInt16 AVAlertConfirm ([MarshalAs(UnmanagedType.LPStr)][In] string msg);
        /// <summary>
        /// Both parts come back through ref Int16 arguments. C# requires each to be definitely
        /// assigned before the call, so start them at 0, pass them with ref and read them
        /// afterwards; their starting values are also visible to native code.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetVersion_f")]
        extern public static void AVAppGetVersion (ref Int16 majorP, ref Int16 minorP);
        /// <summary>
        /// No buffer length is passed. The caller must allocate unmanaged memory (for example with
        /// Marshal.AllocHGlobal) big enough for whatever native code writes, read the result from
        /// it and free it afterwards with Marshal.FreeHGlobal.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetLanguage_f")]
        extern public static void AVAppGetLanguage (IntPtr buffer);
        /// <summary>
        /// Returns a name as a 16-bit value rather than as text. Functions such as
        /// AVAppGetToolByName and AVMenuGetName use the same UInt16 form, so such values move
        /// between these calls without conversion.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetName_f")]
        extern public static UInt16 AVAppGetName ();
        /// <summary>
        /// The return type is a delegate, so the marshaler wraps the returned native function
        /// pointer in a managed ASCancelProc. The companion client-data pointer is written into the
        /// ref IntPtr, which must be assigned before the call; IntPtr.Zero is the usual start.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetCancelProc_f")]
        extern public static ASCancelProc AVAppGetCancelProc (ref IntPtr cancelProcClientDataP);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppCanQuit_f")]
        extern public static UInt16 AVAppCanQuit ();
        /// <summary>
        /// A null native pointer shows up as IntPtr.Zero. Check for it before handing the handle to
        /// the AVDoc functions below, which take it as their doc argument.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetActiveDoc_f")]
        extern public static IntPtr AVAppGetActiveDoc ();
        /// <summary>
        /// The count is an Int32. A result of 0 means a loop over documents does nothing, and
        /// enumeration through AVAppEnumDocs is the other way to visit them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetNumDocs_f")]
        extern public static Int32 AVAppGetNumDocs ();
        /// <summary>
        /// The delegate is turned into a native function pointer for this call, and that pointer
        /// does not keep the delegate alive. Hold a reference until the call returns, and longer if
        /// native code may call it later. clientData is passed through untouched; IntPtr.Zero or a
        /// GCHandle converted with GCHandle.ToIntPtr both fit.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumDocs_f")]
        extern public static void AVAppEnumDocs (AVDocEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// Same signature as AVAppEnumDocs but bound to a different export. P/Invoke resolves each
        /// export lazily on first call, so if the library lacks one of the two, only that method
        /// throws EntryPointNotFoundException.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumDocsFunction_f")]
        extern public static void AVAppEnumDocsFunction (AVDocEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// Both the monitor record and its client data come back as raw pointers. The record is
        /// read with Marshal.PtrToStructure if its fields are needed, and the copy does not track
        /// later native changes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetDocProgressMonitor_f")]
        extern public static IntPtr AVAppGetDocProgressMonitor (ref IntPtr progMonClientData);
        /// <summary>
        /// The menubar handle returned here is what the AVMenubar functions below take as their
        /// first argument.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetMenubar_f")]
        extern public static IntPtr AVAppGetMenubar ();
        /// <summary>
        /// The toolbar handle is what the AVToolBar functions below take as their toolBar argument.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetToolBar_f")]
        extern public static IntPtr AVAppGetToolBar ();
        /// <summary>
        /// The active, last active and default tool are all returned as raw addresses. To use one
        /// with AVToolGetType or AVAppSetActiveTool, which take AVToolRec by ref, the caller first
        /// copies it into a managed struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetActiveTool_f")]
        extern public static IntPtr AVAppGetActiveTool ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetLastActiveTool_f")]
        extern public static IntPtr AVAppGetLastActiveTool ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetDefaultTool_f")]
        extern public static IntPtr AVAppGetDefaultTool ();
        /// <summary>
        /// ref passes the address of the caller's AVToolRec, pinned if the struct is blittable and
        /// otherwise as a marshaled copy that is copied back. It is not the native record an IntPtr
        /// from AVAppGetActiveTool points at. persistent is a UInt16 set to 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSetActiveTool_f")]
        extern public static void AVAppSetActiveTool (ref AVToolRec tool, UInt16 persistent);
        /// <summary>
        /// Looks a tool up by its UInt16 name and returns its address as IntPtr. An IntPtr.Zero
        /// result is the null case and must not be copied with PtrToStructure.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetToolByName_f")]
        extern public static IntPtr AVAppGetToolByName (UInt16 name);
        /// <summary>
        /// The enumeration delegate follows the same lifetime rule as the other enum calls: keep it
        /// referenced at least until the call returns. clientData reaches each invocation
        /// unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumTools_f")]
        extern public static void AVAppEnumTools (AVToolEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// Returns the annotation handler as a raw pointer. AVAnnotHandlerGetInfo below takes a
        /// handler record by ref, so moving between the two means a PtrToStructure copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetAnnotHandlerByName_f")]
        extern public static IntPtr AVAppGetAnnotHandlerByName (UInt16 name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumAnnotHandlers_f")]
        extern public static void AVAppEnumAnnotHandlers (AVAnnotHandlerEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// The type is the same UInt16 form that AVActionHandlerGetType returns, so a value read
        /// from one handler can be used to look that handler up again.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetActionHandlerByType_f")]
        extern public static IntPtr AVAppGetActionHandlerByType (UInt16 type);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumActionHandlers_f")]
        extern public static void AVAppEnumActionHandlers (AVActionEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// actionHandler goes by ref, so native code sees its address only for the duration of the
        /// call. If the host keeps using the record, or the delegates inside it, after returning,
        /// then both must outlive the call: the record in unmanaged memory and the delegates held
        /// in static fields.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterActionHandler_f")]
        extern public static void AVAppRegisterActionHandler (ref AVActionHandlerProcsRec actionHandler, IntPtr actionHandlerObj, IntPtr pdfName, IntPtr userName);
        /// <summary>
        /// Preference values come back as IntPtr-sized slots: 8 bytes in a 64-bit process, 4 in a
        /// 32-bit one. A small integer setting is read with ToInt32 or ToInt64; a pointer-valued
        /// one is used as an address.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPreference_f")]
        extern public static IntPtr AVAppGetPreference (Int16 preference);
        /// <summary>
        /// A numeric setting is passed as new IntPtr(value), for example new IntPtr(1). Values
        /// beyond 32 bits only fit in a 64-bit process, because the IntPtr constructor taking a
        /// long throws OverflowException on 32-bit when the value does not fit.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSetPreference_f")]
        extern public static void AVAppSetPreference (Int16 preference, IntPtr newValue);
        /// <summary>
        /// color goes by ref, so native code reads the caller's PDColorValueRec in place or as a
        /// marshaled copy; fill every field before the call. The UInt16 result is returned raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppBeginFullScreen_f")]
        extern public static UInt16 AVAppBeginFullScreen (ref PDColorValueRec color);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEndFullScreen_f")]
        extern public static void AVAppEndFullScreen ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppDoingFullScreen_f")]
        extern public static UInt16 AVAppDoingFullScreen ();
        /// <summary>
        /// Begin/End pairs in this class are separate native calls with nothing on the managed side
        /// tying them together. This covers modal state, page-view operations, undo operations and
        /// offscreen drawing. An exception between the two calls leaves the second unmade unless
        /// the caller wraps the work in try/finally.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppBeginModal_f")]
        extern public static void AVAppBeginModal (IntPtr window);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppModalWindowIsOpen_f")]
        extern public static UInt16 AVAppModalWindowIsOpen ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEndModal_f")]
        extern public static void AVAppEndModal ();
        /// <summary>
        /// The idle delegate has an unregister counterpart, so native code keeps its function
        /// pointer past this call. Keep the delegate in a field until it is unregistered, or the
        /// garbage collector can reclaim it while native code still holds the pointer. period is
        /// unsigned: casting -1 to UInt32 gives 4294967295.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterIdleProc_f")]
        extern public static void AVAppRegisterIdleProc (AVIdleProc idleProc, IntPtr clientData, UInt32 period);
        /// <summary>
        /// Pass the very delegate instance given at registration, with the same clientData. The
        /// marshaler creates one function pointer per delegate instance, so a fresh delegate
        /// wrapping the same method yields a different pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterIdleProc_f")]
        extern public static void AVAppUnregisterIdleProc (AVIdleProc idleProc, IntPtr clientData);
        /// <summary>
        /// proc is a raw IntPtr, not a delegate. The caller makes it with
        /// Marshal.GetFunctionPointerForDelegate and must keep that delegate alive itself for as
        /// long as the notification stays registered.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterNotification_f")]
        extern public static void AVAppRegisterNotification (Int32 nsel, IntPtr owner, IntPtr proc, IntPtr clientData);
        /// <summary>
        /// Unregistering takes the same four values as registering, including the identical proc
        /// pointer. Keep the pointer, or the delegate it came from, from registration onward.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterNotification_f")]
        extern public static void AVAppUnregisterNotification (Int32 nsel, IntPtr owner, IntPtr proc, IntPtr clientData);
        /// <summary>
        /// noSave is a UInt16 passed as 0 or 1. After a close the doc handle should not be passed
        /// to other AVDoc calls, since the managed IntPtr does not change when the native object
        /// goes away.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocClose_f")]
        extern public static UInt16 AVDocClose (IntPtr doc, UInt16 noSave);
        /// <summary>
        /// Maps a viewer document handle to its PDDoc handle; AVDocFromPDDoc further down maps in
        /// the other direction.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetPDDoc_f")]
        extern public static IntPtr AVDocGetPDDoc (IntPtr avDoc);
        /// <summary>
        /// The page view handle returned here feeds every AVPageView function below;
        /// AVDocGetNthPageView offers indexed access when a document has several.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetPageView_f")]
        extern public static IntPtr AVDocGetPageView (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetAVWindow_f")]
        extern public static IntPtr AVDocGetAVWindow (IntPtr doc);
        /// <summary>
        /// Getter and setter both use Int16 for the mode, so a value read here can be stored and
        /// passed straight back to AVDocSetViewMode.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetViewMode_f")]
        extern public static Int16 AVDocGetViewMode (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetViewMode_f")]
        extern public static void AVDocSetViewMode (IntPtr doc, Int16 newMode);
        /// <summary>
        /// The splitter position is an Int16 in both directions; an int wider than 32767 must be
        /// cast and wraps, for example 40000 becomes -25536.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetSplitterPosition_f")]
        extern public static Int16 AVDocGetSplitterPosition (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetSplitterPosition_f")]
        extern public static void AVDocSetSplitterPosition (IntPtr doc, Int16 newPosition);
        /// <summary>
        /// Page bounds, psLevel and the two flags are passed by value. binaryOK and shrinkToFit are
        /// UInt16 values set to 0 or 1, and nothing is returned to report failure.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPrintPages_f")]
        extern public static void AVDocPrintPages (IntPtr doc, Int32 firstPage, Int32 lastPage, Int32 psLevel, UInt16 binaryOK, UInt16 shrinkToFit);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetSelectionType_f")]
        extern public static UInt16 AVDocGetSelectionType (IntPtr doc);
        /// <summary>
        /// The selection comes back as an untyped pointer whose layout depends on the UInt16 from
        /// AVDocGetSelectionType. To save and restore a selection, keep both values together and
        /// hand them back to AVDocSetSelection.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetSelection_f")]
        extern public static IntPtr AVDocGetSelection (IntPtr doc);
        /// <summary>
        /// type and data must match: data is an untyped pointer, so nothing on the managed side
        /// checks that it points at the kind of selection type names. highlight is 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetSelection_f")]
        extern public static UInt16 AVDocSetSelection (IntPtr doc, UInt16 type, IntPtr data, UInt16 highlight);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDeleteSelection_f")]
        extern public static UInt16 AVDocDeleteSelection (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocClearSelection_f")]
        extern public static UInt16 AVDocClearSelection (IntPtr doc, UInt16 highlight);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopySelection_f")]
        extern public static void AVDocCopySelection (IntPtr doc);
        /// <summary>
        /// The selection enumeration delegate receives clientData on each call; keep the delegate
        /// referenced until the call returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocEnumSelection_f")]
        extern public static void AVDocEnumSelection (IntPtr doc, AVSelectionEnumProc proc, IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoSelectionProperties_f")]
        extern public static void AVDocDoSelectionProperties (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocShowSelection_f")]
        extern public static void AVDocShowSelection (IntPtr doc);
        /// <summary>
        /// action is an OPAQUE_64_BITS struct passed by value. Its bytes are copied into the call,
        /// so nothing native code does to its copy reaches the caller's variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPerformAction_f")]
        extern public static void AVDocPerformAction (IntPtr doc, OPAQUE_64_BITS action);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarShow_f")]
        extern public static void AVMenubarShow (IntPtr menubar);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarHide_f")]
        extern public static void AVMenubarHide (IntPtr menubar);
        /// <summary>
        /// The Int32 count sets the index range for AVMenubarAcquireMenuByIndex. A count of 0 means
        /// there is nothing to fetch by index.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarGetNumMenus_f")]
        extern public static Int32 AVMenubarGetNumMenus (IntPtr menubar);
        /// <summary>
        /// name is copied to a temporary ANSI buffer. The returned menu handle comes from an
        /// Acquire call and this class declares AVMenuRelease; an IntPtr does nothing when dropped,
        /// so any release is the caller's to make.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAcquireMenuByName_f")]
        extern public static IntPtr AVMenubarAcquireMenuByName (IntPtr menubar, [MarshalAs(UnmanagedType.LPStr)][In] string name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAcquireMenuByIndex_f")]
        extern public static IntPtr AVMenubarAcquireMenuByIndex (IntPtr menubar, Int32 menuIndex);
        /// <summary>
        /// The predicate delegate is marshaled for this call and receives clientData. Keep it
        /// referenced until the call returns; the result is a menu handle or IntPtr.Zero.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAcquireMenuByPredicate_f")]
        extern public static IntPtr AVMenubarAcquireMenuByPredicate (IntPtr menubar, AVMenuPredicate predicate, IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAcquireMenuItemByName_f")]
        extern public static IntPtr AVMenubarAcquireMenuItemByName (IntPtr menubar, [MarshalAs(UnmanagedType.LPStr)][In] string name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAcquireMenuItemByPredicate_f")]
        extern public static IntPtr AVMenubarAcquireMenuItemByPredicate (IntPtr menubar, AVMenuItemPredicate predicate, IntPtr clientData);
        /// <summary>
        /// Takes a menu handle and answers with an Int32 index into the same range used by
        /// AVMenubarAcquireMenuByIndex and AVMenubarAddMenu.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarGetMenuIndex_f")]
        extern public static Int32 AVMenubarGetMenuIndex (IntPtr menubar, IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAddMenu_f")]
        extern public static void AVMenubarAddMenu (IntPtr menubar, IntPtr menu, Int32 menuIndex);
        /// <summary>
        /// title and name are separate ANSI strings; owner is an opaque handle passed through. The
        /// new menu is returned as an IntPtr that the caller must track.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuNew_f")]
        extern public static IntPtr AVMenuNew ([MarshalAs(UnmanagedType.LPStr)][In] string title, [MarshalAs(UnmanagedType.LPStr)][In] string name, IntPtr owner);
        /// <summary>
        /// Acquire and AVMenuRelease below are a count-style pair on a raw handle. The managed side
        /// has no finalizer to balance them, so each acquire the caller makes needs its own
        /// release.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuAcquire_f")]
        extern public static IntPtr AVMenuAcquire (IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuRelease_f")]
        extern public static void AVMenuRelease (IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuRemove_f")]
        extern public static void AVMenuRemove (IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetName_f")]
        extern public static UInt16 AVMenuGetName (IntPtr menu);
        /// <summary>
        /// The caller owns buffer and bufferSize. Allocate bufferSize bytes of unmanaged memory,
        /// pass both, then read the text and free the memory. The Int32 result is returned as-is
        /// for the caller to interpret.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetTitle_f")]
        extern public static Int32 AVMenuGetTitle (IntPtr menu, IntPtr buffer, Int32 bufferSize);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetNumMenuItems_f")]
        extern public static Int32 AVMenuGetNumMenuItems (IntPtr menu);
        /// <summary>
        /// Index-based access pairs with AVMenuGetNumMenuItems; the returned item is acquired, so
        /// AVMenuItemRelease is its counterpart.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuAcquireMenuItemByIndex_f")]
        extern public static IntPtr AVMenuAcquireMenuItemByIndex (IntPtr menu, Int32 menuItemIndex);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetMenuItemIndex_f")]
        extern public static Int32 AVMenuGetMenuItemIndex (IntPtr menu, IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetParentMenubar_f")]
        extern public static IntPtr AVMenuGetParentMenubar (IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetParentMenuItem_f")]
        extern public static IntPtr AVMenuGetParentMenuItem (IntPtr menu);
        /// <summary>
        /// menuItemIndex is the Int32 position used by AVMenuGetMenuItemIndex and
        /// AVMenuAcquireMenuItemByIndex.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuAddMenuItem_f")]
        extern public static void AVMenuAddMenuItem (IntPtr menu, IntPtr menuItem, Int32 menuItemIndex);
        /// <summary>
        /// shortcut is a single byte, so a char argument must be cast and keeps only its low 8
        /// bits: 'P' (0x50) passes unchanged, while a char above 0xFF loses its high byte. flags is
        /// Int16, and longMenusOnly is a UInt16 set to 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemNew_f")]
        extern public static IntPtr AVMenuItemNew ([MarshalAs(UnmanagedType.LPStr)][In] string title, [MarshalAs(UnmanagedType.LPStr)][In] string name, IntPtr submenu, UInt16 longMenusOnly, byte shortcut, Int16 flags, IntPtr icon, IntPtr owner);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemAcquire_f")]
        extern public static IntPtr AVMenuItemAcquire (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemRelease_f")]
        extern public static void AVMenuItemRelease (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemRemove_f")]
        extern public static void AVMenuItemRemove (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetName_f")]
        extern public static UInt16 AVMenuItemGetName (IntPtr menuItem);
        /// <summary>
        /// Same caller-owned buffer pattern as AVMenuGetTitle: allocate bufferSize bytes, pass
        /// both, read, then free.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetTitle_f")]
        extern public static Int32 AVMenuItemGetTitle (IntPtr menuItem, IntPtr buffer, Int32 bufferSize);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetTitle_f")]
        extern public static void AVMenuItemSetTitle (IntPtr menuItem, [MarshalAs(UnmanagedType.LPStr)][In] string title);
        /// <summary>
        /// key is a raw pointer native code writes through, so the caller provides memory behind
        /// it. flags comes back via ref Int16, which must be assigned before the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetShortcut_f")]
        extern public static UInt16 AVMenuItemGetShortcut (IntPtr menuItem, IntPtr key, ref Int16 flags);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetLongOnly_f")]
        extern public static UInt16 AVMenuItemGetLongOnly (IntPtr menuItem);
        /// <summary>
        /// The execute delegate is kept by native code past this call, for whenever the item runs.
        /// Hold it in a field for as long as the menu item exists, and pass any state through data
        /// rather than relying on a closure that might be collected.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetExecuteProc_f")]
        extern public static void AVMenuItemSetExecuteProc (IntPtr menuItem, AVExecuteProc proc, IntPtr data);
        /// <summary>
        /// Same lifetime rule as the execute proc: the enabled-state delegate must stay referenced
        /// for as long as native code may ask it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetComputeEnabledProc_f")]
        extern public static void AVMenuItemSetComputeEnabledProc (IntPtr menuItem, AVComputeEnabledProc proc, IntPtr data);
        /// <summary>
        /// Same lifetime rule for the marked-state delegate; data reaches each call unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetComputeMarkedProc_f")]
        extern public static void AVMenuItemSetComputeMarkedProc (IntPtr menuItem, AVComputeMarkedProc proc, IntPtr data);
        /// <summary>
        /// Returns the item's submenu as an acquired handle, so AVMenuRelease is the matching call;
        /// IntPtr.Zero stands for no submenu.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemAcquireSubmenu_f")]
        extern public static IntPtr AVMenuItemAcquireSubmenu (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemIsEnabled_f")]
        extern public static UInt16 AVMenuItemIsEnabled (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemIsMarked_f")]
        extern public static UInt16 AVMenuItemIsMarked (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemExecute_f")]
        extern public static void AVMenuItemExecute (IntPtr menuItem);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetParentMenu_f")]
        extern public static IntPtr AVMenuItemGetParentMenu (IntPtr menuItem);
        /// <summary>
        /// Maps a page view back to its document handle, the reverse of AVDocGetPageView.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetAVDoc_f")]
        extern public static IntPtr AVPageViewGetAVDoc (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetPage_f")]
        extern public static IntPtr AVPageViewGetPage (IntPtr pageView);
        /// <summary>
        /// Zoom is returned as an Int32; AVPageViewZoomTo takes the same width for its scale, so a
        /// value read here can be passed back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetZoom_f")]
        extern public static Int32 AVPageViewGetZoom (IntPtr pageView);
        /// <summary>
        /// The return type is an enum, so the marshaler reads it with the enum's underlying integer
        /// width and no range check. A value with no named member still arrives as a numeric enum
        /// value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetZoomType_f")]
        extern public static eAVZoomType AVPageViewGetZoomType (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetPageNum_f")]
        extern public static Int32 AVPageViewGetPageNum (IntPtr pageView);
        /// <summary>
        /// GetColor fills the caller's PDColorValueRec through ref and SetColor reads one, so a
        /// single struct can be read, changed and written back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetColor_f")]
        extern public static void AVPageViewGetColor (IntPtr pageView, ref PDColorValueRec color);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetColor_f")]
        extern public static void AVPageViewSetColor (IntPtr pageView, ref PDColorValueRec color);
        /// <summary>
        /// Paired with AVPageViewEndOperation below; see the try/finally note on the modal pair.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewBeginOperation_f")]
        extern public static void AVPageViewBeginOperation (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewEndOperation_f")]
        extern public static void AVPageViewEndOperation (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGoTo_f")]
        extern public static void AVPageViewGoTo (IntPtr pageView, Int32 pageNum);
        /// <summary>
        /// zoomType is sent as its underlying integer and scale as Int32. The two travel together,
        /// so values read from the two getters above can be restored.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewZoomTo_f")]
        extern public static void AVPageViewZoomTo (IntPtr pageView, eAVZoomType zoomType, Int32 scale);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewReadPageUp_f")]
        extern public static void AVPageViewReadPageUp (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewReadPageDown_f")]
        extern public static void AVPageViewReadPageDown (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGoBack_f")]
        extern public static void AVPageViewGoBack (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGoForward_f")]
        extern public static void AVPageViewGoForward (IntPtr pageView);
        /// <summary>
        /// Returns an OPAQUE_64_BITS struct by value. fitType is a UInt16, and srcPDDoc is an
        /// IntPtr document handle such as one from AVDocGetPDDoc.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewToViewDest_f")]
        extern public static OPAQUE_64_BITS AVPageViewToViewDest (IntPtr pageView, UInt16 fitType, IntPtr srcPDDoc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawNow_f")]
        extern public static void AVPageViewDrawNow (IntPtr pageView);
        /// <summary>
        /// Unregisters by IntPtr, while AVAppRegisterForPageViewDrawing further down takes an
        /// AVPageViewDrawProc delegate. The pointer must be the one
        /// Marshal.GetFunctionPointerForDelegate returns for the very delegate instance that was
        /// registered.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewDrawing_f")]
        extern public static void AVAppUnregisterForPageViewDrawing (IntPtr proc);
        /// <summary>
        /// Same pattern for clicks: AVAppRegisterForPageViewClicks takes a delegate, and this call
        /// needs that instance's function pointer from Marshal.GetFunctionPointerForDelegate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewClicks_f")]
        extern public static void AVAppUnregisterForPageViewClicks (IntPtr clickProc);
        /// <summary>
        /// Same pattern for cursor procs. Keep the registered delegate alive until after this call,
        /// or the pointer may refer to a reclaimed thunk.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewAdjustCursor_f")]
        extern public static void AVAppUnregisterForPageViewAdjustCursor (IntPtr cursorProc);
        /// <summary>
        /// thread is an OPAQUE_64_BITS struct copied by value into the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewStartReadingThread_f")]
        extern public static void AVPageViewStartReadingThread (IntPtr pageView, OPAQUE_64_BITS thread);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetThreadIndex_f")]
        extern public static Int32 AVPageViewGetThreadIndex (IntPtr pageView);
        /// <summary>
        /// The bead is returned as an OPAQUE_64_BITS value, the same type the hit test
        /// AVPageViewIsBeadAtPoint writes through its ref argument.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetActiveBead_f")]
        extern public static OPAQUE_64_BITS AVPageViewGetActiveBead (IntPtr pageView);
        /// <summary>
        /// The port handle comes from an Acquire call and AVPageViewReleaseMachinePort takes both
        /// the page view and that port. Keep the pair of values until release.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewAcquireMachinePort_f")]
        extern public static IntPtr AVPageViewAcquireMachinePort (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewReleaseMachinePort_f")]
        extern public static void AVPageViewReleaseMachinePort (IntPtr pageView, IntPtr port);
        /// <summary>
        /// Both matrix calls write into the caller's ASFixedMatrix through ref. The struct must be
        /// allocated and assigned before the call, as C# requires for ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetPageToDevMatrix_f")]
        extern public static void AVPageViewGetPageToDevMatrix (IntPtr pageView, ref ASFixedMatrix pageToDevMatrix);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetDevToPageMatrix_f")]
        extern public static void AVPageViewGetDevToPageMatrix (IntPtr pageView, ref ASFixedMatrix devToPageMatrix);
        /// <summary>
        /// Modifiers come back as a UInt32. AVPageViewSnapRect takes the same width for its
        /// modifiers argument, so a value read here can be passed on unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetModifiers_f")]
        extern public static UInt32 AVSysGetModifiers ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysMouseIsStillDown_f")]
        extern public static UInt16 AVSysMouseIsStillDown ();
        /// <summary>
        /// duration is an Int32 passed as-is, and there is no result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysBeep_f")]
        extern public static void AVSysBeep (Int32 duration);
        /// <summary>
        /// cursorID is an Int32. The returned cursor handle is what AVSysSetCursor accepts, and
        /// AVSysGetCursor returns the same kind of handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetStandardCursor_f")]
        extern public static IntPtr AVSysGetStandardCursor (Int32 cursorID);
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysSetCursor_f")]
        extern public static void AVSysSetCursor (IntPtr cursor);
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetCursor_f")]
        extern public static IntPtr AVSysGetCursor ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarGetButtonByName_f")]
        extern public static IntPtr AVToolBarGetButtonByName (IntPtr toolBar, UInt16 buttonName);
        /// <summary>
        /// The button enumeration delegate and clientData follow the usual rule: keep the delegate
        /// referenced until the call returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarEnumButtons_f")]
        extern public static void AVToolBarEnumButtons (IntPtr toolBar, AVToolButtonEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// before is a UInt16 set to 0 or 1, and otherButton is a button handle such as
        /// AVToolBarGetButtonByName returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarAddButton_f")]
        extern public static void AVToolBarAddButton (IntPtr toolBar, IntPtr button, UInt16 before, IntPtr otherButton);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarGetNumButtons_f")]
        extern public static Int32 AVToolBarGetNumButtons (IntPtr toolBar);
        /// <summary>
        /// nButtons and nSeparators are Int16. An int above 32767 cast to short wraps to a negative
        /// value, for example 32768 becomes -32768.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarIsRoomFor_f")]
        extern public static UInt16 AVToolBarIsRoomFor (IntPtr toolBar, Int16 nButtons, Int16 nSeparators);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarUpdateButtonStates_f")]
        extern public static void AVToolBarUpdateButtonStates (IntPtr toolbar);
        /// <summary>
        /// name is the UInt16 name form, icon an opaque handle, and longOnly and isSeparator are 0
        /// or 1. The new button is returned as an IntPtr the caller tracks.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonNew_f")]
        extern public static IntPtr AVToolButtonNew (UInt16 name, IntPtr icon, UInt16 longOnly, UInt16 isSeparator);
        /// <summary>
        /// Destroy and AVToolButtonRemove are separate exports. After a destroy the IntPtr still
        /// holds the old address, so it must not be used again.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonDestroy_f")]
        extern public static void AVToolButtonDestroy (IntPtr toolButton);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonRemove_f")]
        extern public static void AVToolButtonRemove (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonIsSeparator_f")]
        extern public static UInt16 AVToolButtonIsSeparator (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetName_f")]
        extern public static UInt16 AVToolButtonGetName (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonExecute_f")]
        extern public static void AVToolButtonExecute (IntPtr button);
        /// <summary>
        /// The execute delegate is kept by native code for later clicks. Hold it in a field for the
        /// lifetime of the button, since the function pointer alone does not keep it alive.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetExecuteProc_f")]
        extern public static void AVToolButtonSetExecuteProc (IntPtr button, AVExecuteProc proc, IntPtr clientData);
        /// <summary>
        /// Same lifetime rule for the enabled-state delegate; clientData reaches each call
        /// unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetComputeEnabledProc_f")]
        extern public static void AVToolButtonSetComputeEnabledProc (IntPtr button, AVComputeEnabledProc proc, IntPtr clientData);
        /// <summary>
        /// Same lifetime rule for the marked-state delegate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetComputeMarkedProc_f")]
        extern public static void AVToolButtonSetComputeMarkedProc (IntPtr button, AVComputeMarkedProc proc, IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonIsEnabled_f")]
        extern public static UInt16 AVToolButtonIsEnabled (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonIsMarked_f")]
        extern public static UInt16 AVToolButtonIsMarked (IntPtr button);
        /// <summary>
        /// tool goes by ref, so native code sees the caller's managed struct (or a marshaled copy),
        /// not a native tool record. The UInt16 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolGetType_f")]
        extern public static UInt16 AVToolGetType (ref AVToolRec tool);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolIsPersistent_f")]
        extern public static UInt16 AVToolIsPersistent (ref AVToolRec tool);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowDestroy_f")]
        extern public static void AVWindowDestroy (IntPtr win);
        /// <summary>
        /// quitting is a UInt16 set to 0 or 1; the result is returned raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowUserClose_f")]
        extern public static UInt16 AVWindowUserClose (IntPtr win, UInt16 quitting);
        /// <summary>
        /// maximize is a UInt16 flag, not a C# bool, so pass 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowMaximize_f")]
        extern public static void AVWindowMaximize (IntPtr win, UInt16 maximize);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowShow_f")]
        extern public static void AVWindowShow (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowHide_f")]
        extern public static void AVWindowHide (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowIsVisible_f")]
        extern public static UInt16 AVWindowIsVisible (IntPtr win);
        /// <summary>
        /// Returns the window's underlying platform handle as an IntPtr;
        /// AVWindowNewFromPlatformThing takes the same kind of value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetPlatformThing_f")]
        extern public static IntPtr AVWindowGetPlatformThing (IntPtr win);
        /// <summary>
        /// Owner data is one IntPtr slot. A managed object can be attached by storing
        /// GCHandle.ToIntPtr of a handle to it and recovered with GCHandle.FromIntPtr. That
        /// GCHandle must be freed by the caller when the window goes away.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetOwnerData_f")]
        extern public static IntPtr AVWindowGetOwnerData (IntPtr win);
        /// <summary>
        /// Setting the slot replaces the old value without freeing anything it pointed to, so
        /// release any earlier GCHandle or allocation first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowSetOwnerData_f")]
        extern public static void AVWindowSetOwnerData (IntPtr win, IntPtr newData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowBringToFront_f")]
        extern public static void AVWindowBringToFront (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowDrawNow_f")]
        extern public static void AVWindowDrawNow (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowSetWantsKey_f")]
        extern public static void AVWindowSetWantsKey (IntPtr win, UInt16 wantsKey);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowIsKey_f")]
        extern public static UInt16 AVWindowIsKey (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowBecomeKey_f")]
        extern public static void AVWindowBecomeKey (IntPtr win);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowResignKey_f")]
        extern public static void AVWindowResignKey (IntPtr win);
        /// <summary>
        /// selRect goes by ref and is read for this call. The returned handle pairs with
        /// AVGrafSelectDestroy and is queried with AVGrafSelectGetBoundingRect.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVGrafSelectCreate_f")]
        extern public static IntPtr AVGrafSelectCreate (IntPtr pageView, ref ASFixedRect selRect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVGrafSelectDestroy_f")]
        extern public static void AVGrafSelectDestroy (IntPtr avGraf);
        /// <summary>
        /// The bounding rectangle is written into the caller's ASFixedRect through ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVGrafSelectGetBoundingRect_f")]
        extern public static void AVGrafSelectGetBoundingRect (IntPtr avGraf, ref ASFixedRect boundRectP);
        /// <summary>
        /// Both arguments are raw pointers: a PDDoc handle and untyped security data. The UInt16
        /// result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCryptDoStdSecurity_f")]
        extern public static UInt16 AVCryptDoStdSecurity (IntPtr pdDoc, IntPtr secData);
        /// <summary>
        /// permWanted is an unsigned value passed as-is. authDataP receives a pointer through ref
        /// IntPtr; C# requires it assigned first, and IntPtr.Zero makes a missing result easy to
        /// spot.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCryptGetPassword_f")]
        extern public static UInt16 AVCryptGetPassword (IntPtr pdDoc, UInt32 permWanted, ref IntPtr authDataP);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoSave_f")]
        extern public static UInt16 AVDocDoSave (IntPtr doc);
        /// <summary>
        /// Same caller-owned buffer pattern as the title getters: allocate bufSize bytes, pass
        /// both, read, free.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetClientName_f")]
        extern public static Int32 AVDocGetClientName (IntPtr avDoc, IntPtr buffer, Int32 bufSize);
        /// <summary>
        /// clientName is a raw pointer, unlike the LPStr parameters elsewhere. The caller produces
        /// the native text (for example with Marshal.StringToHGlobalAnsi) and frees it with
        /// Marshal.FreeHGlobal when no longer needed.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetClientName_f")]
        extern public static void AVDocSetClientName (IntPtr avDoc, IntPtr clientName);
        /// <summary>
        /// copyProc is marshaled to a function pointer and receives clientData. Keep it referenced
        /// until the call returns; format is a UInt16 passed as-is.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetPageText_f")]
        extern public static void AVDocGetPageText (IntPtr doc, Int32 pageNum, IntPtr pdText, UInt16 format, AVTextCopyProc copyProc, IntPtr clientData);
        /// <summary>
        /// text is copied to a temporary ANSI buffer for this call only.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetHelpText_f")]
        extern public static void AVToolButtonSetHelpText (IntPtr button, [MarshalAs(UnmanagedType.LPStr)][In] string text);
        /// <summary>
        /// textSelect is a raw text-selection handle, such as AVPageViewTrackText returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewHighlightText_f")]
        extern public static void AVPageViewHighlightText (IntPtr pageView, IntPtr textSelect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInvalidateText_f")]
        extern public static void AVPageViewInvalidateText (IntPtr pageView, IntPtr textSelect);
        /// <summary>
        /// First and last visible page numbers are both Int32. AVPageViewPageNumIsVisible answers
        /// for one page number in the same numbering.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetFirstVisiblePageNum_f")]
        extern public static Int32 AVPageViewGetFirstVisiblePageNum (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetLastVisiblePageNum_f")]
        extern public static Int32 AVPageViewGetLastVisiblePageNum (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewPageNumIsVisible_f")]
        extern public static UInt16 AVPageViewPageNumIsVisible (IntPtr pageView, Int32 pageNum);
        /// <summary>
        /// Takes and returns Int32 page numbers; the result is returned raw for the caller to
        /// compare.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetPageNum_f")]
        extern public static Int32 AVPageViewSetPageNum (IntPtr pageView, Int32 pageNum);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetSelectedAnnotPageNum_f")]
        extern public static Int32 AVPageViewGetSelectedAnnotPageNum (IntPtr pageView);
        /// <summary>
        /// auxData and auxDataLen travel separately. The caller pins or allocates the bytes, for
        /// example with Marshal.AllocHGlobal or a pinned GCHandle on a byte[], and passes a length
        /// in bytes no larger than that memory.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSendAuxData_f")]
        extern public static UInt16 AVDocSendAuxData (IntPtr avDoc, UInt16 auxDataType, IntPtr auxData, Int32 auxDataLen);
        [DllImport("CommonLookGA.api", EntryPoint = "AVHasAuxDataHandler_f")]
        extern public static UInt16 AVHasAuxDataHandler (UInt16 auxDataType);
        /// <summary>
        /// The handler record goes by ref, and clientData is passed through. If native code keeps
        /// the record or its delegates past this call, both must outlive it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVRegisterAuxDataHandler_f")]
        extern public static UInt16 AVRegisterAuxDataHandler (UInt16 auxDataType, ref AVAuxDataHandlerRec handler, IntPtr clientData);
        /// <summary>
        /// Unregistering takes the extension handle, the type and the handler record again, so keep
        /// what was registered.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUnregisterAuxDataHandler_f")]
        extern public static UInt16 AVUnregisterAuxDataHandler (IntPtr extension, UInt16 auxDataType, ref AVAuxDataHandlerRec handler);
        /// <summary>
        /// dead is a UInt16 set to 0 or 1; AVDocIsDead further down reads the state back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetDead_f")]
        extern public static void AVDocSetDead (IntPtr doc, UInt16 dead);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetExternal_f")]
        extern public static void AVToolButtonSetExternal (IntPtr button, UInt16 external);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppIsIdle_f")]
        extern public static UInt16 AVAppIsIdle ();
        /// <summary>
        /// Three outputs come back through ref: a document handle, a page number and a scale. Each
        /// must be assigned before the call, and they are only meaningful together.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetNextView_f")]
        extern public static UInt16 AVPageViewGetNextView (IntPtr pageView, ref IntPtr pdDoc, ref Int32 pageNum, ref Int32 scale);
        /// <summary>
        /// platformEvent is a raw pointer to a platform event record the caller supplies; the
        /// result is a raw UInt16.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowHandlePlatformEvent_f")]
        extern public static UInt16 AVWindowHandlePlatformEvent (IntPtr win, IntPtr platformEvent);
        /// <summary>
        /// x and y are Int32 device coordinates; the returned cursor handle suits AVSysSetCursor.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetCursorAtPoint_f")]
        extern public static IntPtr AVWindowGetCursorAtPoint (IntPtr win, Int32 x, Int32 y);
        /// <summary>
        /// Unlike AVDocPerformAction, action goes by ref here, so changes native code makes to it
        /// reach the caller's variable. dialogTitle is an ANSI copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoActionPropsDialog_f")]
        extern public static UInt16 AVDocDoActionPropsDialog (IntPtr doc, ref OPAQUE_64_BITS action, [MarshalAs(UnmanagedType.LPStr)][In] string dialogTitle);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetTransHandlerByType_f")]
        extern public static IntPtr AVAppGetTransHandlerByType (UInt16 name);
        /// <summary>
        /// Enumeration delegate with clientData; keep the delegate referenced until return.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppEnumTransHandlers_f")]
        extern public static void AVAppEnumTransHandlers (AVTransHandlerEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// The handler record goes by ref; the lifetime rule for records kept past the call
        /// applies.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterTransHandler_f")]
        extern public static void AVAppRegisterTransHandler (ref AVTransHandlerRec avth);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoSaveAs_f")]
        extern public static UInt16 AVDocDoSaveAs (IntPtr doc);
        /// <summary>
        /// Layout mode is Int16 in both the setter and the getter below, so a read value can be
        /// restored as-is.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetLayoutMode_f")]
        extern public static void AVPageViewSetLayoutMode (IntPtr pageView, Int16 mode);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetLayoutMode_f")]
        extern public static Int16 AVPageViewGetLayoutMode (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocIsExternal_f")]
        extern public static UInt16 AVDocIsExternal (IntPtr doc);
        /// <summary>
        /// viewDest is copied by value, and sourceZoom is an Int32 like the zoom returned by
        /// AVPageViewGetZoom.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewUseThisDestination_f")]
        extern public static void AVPageViewUseThisDestination (IntPtr pageView, OPAQUE_64_BITS viewDest, Int32 sourceZoom);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAuthOpen_f")]
        extern public static UInt16 AVAuthOpen (IntPtr pdDoc);
        /// <summary>
        /// The copy comes back as a new OPAQUE_64_BITS value. The source is passed by value, so the
        /// caller's original is untouched.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopyAnnot_f")]
        extern public static OPAQUE_64_BITS AVDocCopyAnnot (IntPtr fromDoc, OPAQUE_64_BITS anAnnot, IntPtr toDoc);
        /// <summary>
        /// The Common variant is a separate export with the same signature as AVDocCopyAnnot.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopyAnnotCommon_f")]
        extern public static OPAQUE_64_BITS AVDocCopyAnnotCommon (IntPtr fromDoc, OPAQUE_64_BITS anAnnot, IntPtr toDoc);
        /// <summary>
        /// Same by-value in and out pattern for actions: the copied action is the return value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopyAction_f")]
        extern public static OPAQUE_64_BITS AVDocCopyAction (IntPtr fromDoc, OPAQUE_64_BITS anAction, IntPtr toDoc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopyActionCommon_f")]
        extern public static OPAQUE_64_BITS AVDocCopyActionCommon (IntPtr fromDoc, OPAQUE_64_BITS anAction, IntPtr toDoc);
        /// <summary>
        /// Takes a source and a target pair of handle and OPAQUE_64_BITS value, all by value;
        /// nothing is returned.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocCopyAdditionalActions_f")]
        extern public static void AVDocCopyAdditionalActions (IntPtr avFr, OPAQUE_64_BITS coFr, IntPtr avTo, OPAQUE_64_BITS coTo);
        /// <summary>
        /// Returns the destination info as a raw pointer, while AVPageViewUseDestInfo and
        /// AVDestInfoDestroy take AVDestInfoRec by ref. The caller copies with
        /// Marshal.PtrToStructure to use or destroy it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewToDestInfo_f")]
        extern public static IntPtr AVPageViewToDestInfo (IntPtr pageView, UInt16 fitType);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewUseDestInfo_f")]
        extern public static void AVPageViewUseDestInfo (IntPtr pageView, ref AVDestInfoRec destInfo);
        /// <summary>
        /// Destroy receives the caller's struct by ref, not the address AVPageViewToDestInfo
        /// returned. Pass the record copied from that address.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDestInfoDestroy_f")]
        extern public static void AVDestInfoDestroy (ref AVDestInfoRec destInfo);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoCopyAs_f")]
        extern public static UInt16 AVDocDoCopyAs (IntPtr avDoc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoPrint_f")]
        extern public static void AVDocDoPrint (IntPtr doc);
        /// <summary>
        /// params is a C# keyword, hence the _params name. The record goes by ref and must be
        /// filled before the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocDoSaveAsWithParams_f")]
        extern public static UInt16 AVDocDoSaveAsWithParams (IntPtr doc, ref AVDocSaveParamsRec _params);
        /// <summary>
        /// The info record comes back as a raw pointer, while AVAnnotHandlerDeleteInfo wants it by
        /// ref. Copy it with Marshal.PtrToStructure first, and pass that copy to the delete call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAnnotHandlerGetInfo_f")]
        extern public static IntPtr AVAnnotHandlerGetInfo (ref AVAnnotHandlerRec avanh);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAnnotHandlerDeleteInfo_f")]
        extern public static void AVAnnotHandlerDeleteInfo (ref AVAnnotHandlerRec avanh, ref AVAnnotHandlerInfoRec info);
        /// <summary>
        /// flags is Int32 here, while the appearance variant below takes UInt32. ar and mr go by
        /// ref, so native code reads and may write them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewTransformRectRZ_f")]
        extern public static void AVPageViewTransformRectRZ (IntPtr pv, Int32 flags, ref ASFixedRect ar, ref ASFixedMatrix mr);
        /// <summary>
        /// flags is unsigned here, so a value built as an int needs an explicit cast. appear is
        /// copied by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewAppearanceGetAVMatrix_f")]
        extern public static void AVPageViewAppearanceGetAVMatrix (IntPtr PageView, UInt32 flags, OPAQUE_64_BITS appear, ref ASFixedRect ar, ref ASFixedMatrix mr);
        /// <summary>
        /// annot is copied by value; the Int32 result is a page number in the same numbering as the
        /// other page calls.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetVisibleAnnotPage_f")]
        extern public static Int32 AVPageViewGetVisibleAnnotPage (IntPtr pageView, OPAQUE_64_BITS annot);
        /// <summary>
        /// quad goes by ref and highlight is a UInt16 set to 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInvertQuad_f")]
        extern public static void AVPageViewInvertQuad (IntPtr pageView, ref Quad quad, UInt16 highlight);
        /// <summary>
        /// Returns an IntPtr rather than string, so the marshaler does not try to free the native
        /// text with CoTaskMemFree. Reading it with a Marshal helper, and any release, is up to the
        /// caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysAllocTimeStringFromTimeRec_f")]
        extern public static IntPtr AVSysAllocTimeStringFromTimeRec (ref ASTimeRec timeRec);
        /// <summary>
        /// The platform event is a raw pointer; the UInt16 result is returned raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppHandlePlatformEvent_f")]
        extern public static UInt16 AVAppHandlePlatformEvent (IntPtr platformEvent);
        /// <summary>
        /// readOnly is a UInt16 set to 0 or 1; AVDocIsReadOnly reads the state back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetReadOnly_f")]
        extern public static void AVDocSetReadOnly (IntPtr doc, UInt16 readOnly);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocIsReadOnly_f")]
        extern public static UInt16 AVDocIsReadOnly (IntPtr doc);
        /// <summary>
        /// controlID is Int16 and show a UInt16 flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewShowControl_f")]
        extern public static void AVPageViewShowControl (IntPtr pageView, Int16 controlID, UInt16 show);
        /// <summary>
        /// The new flyout handle is what AVToolButtonSetFlyout takes, and AVToolButtonGetFlyout
        /// returns the same kind of handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarNewFlyout_f")]
        extern public static IntPtr AVToolBarNewFlyout ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetFlyout_f")]
        extern public static void AVToolButtonSetFlyout (IntPtr button, IntPtr flyout);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetFlyout_f")]
        extern public static IntPtr AVToolButtonGetFlyout (IntPtr button);
        /// <summary>
        /// Setter and getter exchange a raw menu handle; the getter returns whatever handle was
        /// set, or IntPtr.Zero.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetMenu_f")]
        extern public static void AVToolButtonSetMenu (IntPtr button, IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetMenu_f")]
        extern public static IntPtr AVToolButtonGetMenu (IntPtr button);
        /// <summary>
        /// Icons are opaque handles in both directions.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetIcon_f")]
        extern public static void AVToolButtonSetIcon (IntPtr button, IntPtr icon);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetIcon_f")]
        extern public static IntPtr AVToolButtonGetIcon (IntPtr button);
        /// <summary>
        /// Same string rules as AVAlert: a temporary ANSI copy per argument, and null becomes a
        /// null pointer. It is tied to a document handle instead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocAlert_f")]
        extern public static Int32 AVDocAlert (IntPtr doc, Int32 iconType, [MarshalAs(UnmanagedType.LPStr)][In] string msg, [MarshalAs(UnmanagedType.LPStr)][In] string button1, [MarshalAs(UnmanagedType.LPStr)][In] string button2, [MarshalAs(UnmanagedType.LPStr)][In] string button3, UInt16 beep);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocAlertNote_f")]
        extern public static void AVDocAlertNote (IntPtr doc, [MarshalAs(UnmanagedType.LPStr)][In] string msg);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocAlertConfirm_f")]
        extern public static UInt16 AVDocAlertConfirm (IntPtr doc, [MarshalAs(UnmanagedType.LPStr)][In] string msg);
        /// <summary>
        /// cancel and beep are UInt16 flags set to 0 or 1; iconType and the result are Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocAlertYesNo_f")]
        extern public static Int32 AVDocAlertYesNo (IntPtr doc, Int32 iconType, [MarshalAs(UnmanagedType.LPStr)][In] string msg, UInt16 cancel, UInt16 beep);
        /// <summary>
        /// The menu is a raw handle; AVMenuIsHiddenOnMenubar reports the resulting state.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenubarAddHiddenMenu_f")]
        extern public static void AVMenubarAddHiddenMenu (IntPtr menubar, IntPtr menu);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuIsHiddenOnMenubar_f")]
        extern public static UInt16 AVMenuIsHiddenOnMenubar (IntPtr menu);
        /// <summary>
        /// fileName is an ANSI copy, so characters outside the current code page are replaced
        /// during conversion. doSearch is 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppOpenHelpFile_f")]
        extern public static UInt16 AVAppOpenHelpFile ([MarshalAs(UnmanagedType.LPStr)][In] string fileName, UInt16 doSearch);
        /// <summary>
        /// The page-range enumeration delegate gets clientData on each call; keep it referenced
        /// until return.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSelectionEnumPageRanges_f")]
        extern public static void AVDocSelectionEnumPageRanges (IntPtr doc, AVSelectionPageRangeEnumProc enumProc, IntPtr clientData);
        /// <summary>
        /// The key-down delegate is kept by native code until unregistered. Store it in a field so
        /// it is not collected.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForPageViewKeyDown_f")]
        extern public static void AVAppRegisterForPageViewKeyDown (AVPageViewKeyDownProc proc, IntPtr data);
        /// <summary>
        /// Unregister takes a delegate, so pass the same instance that was registered; a new
        /// instance marshals to a different pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewKeyDown_f")]
        extern public static void AVAppUnregisterForPageViewKeyDown (AVPageViewKeyDownProc proc);
        /// <summary>
        /// The conversion handler record goes by ref. Delegates inside it must stay reachable for
        /// as long as the handler can be invoked.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterToPDFHandler_f")]
        extern public static void AVAppRegisterToPDFHandler (ref AVConversionToPDFHandlerRec conversionHandler);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterFromPDFHandler_f")]
        extern public static void AVAppRegisterFromPDFHandler (ref AVConversionFromPDFHandlerRec conversionHandler);
        /// <summary>
        /// Both converter enumerations take a delegate and data; keep the delegate referenced until
        /// return.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionEnumToPDFConverters_f")]
        extern public static void AVConversionEnumToPDFConverters (AVConversionToPDFEnumProc proc, IntPtr data);
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionEnumFromPDFConverters_f")]
        extern public static void AVConversionEnumFromPDFConverters (AVConversionFromPDFEnumProc proc, IntPtr data);
        /// <summary>
        /// The Int16 status is the return value, and the new document comes back through ref IntPtr
        /// outPDDoc. Start it at IntPtr.Zero and check it afterwards. inPath is a raw path handle;
        /// inFileSys and statusMonitor go by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertToPDFWithHandler_f")]
        extern public static Int16 AVConversionConvertToPDFWithHandler (ref AVConversionToPDFHandlerRec inHandler, IntPtr inSettings, UInt32 flags, IntPtr inPath, ref ASFileSysRec inFileSys, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// outPath and inPDDoc are raw handles, the result is an Int16 status, and the file system
        /// and status monitor records go by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertFromPDFWithHandler_f")]
        extern public static Int16 AVConversionConvertFromPDFWithHandler (ref AVConversionFromPDFHandlerRec inHandler, IntPtr inSettings, UInt32 flags, IntPtr inPDDoc, IntPtr outPath, ref ASFileSysRec outFileSys, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// The variant without a handler record; the other arguments follow the same rules as the
        /// handler form above.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertToPDF_f")]
        extern public static Int16 AVConversionConvertToPDF (UInt32 flags, IntPtr inPath, ref ASFileSysRec inFileSys, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// Creates a command from a UInt16 name; the handle pairs with AVCommandDestroy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandNew_f")]
        extern public static IntPtr AVCommandNew (UInt16 name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandDestroy_f")]
        extern public static void AVCommandDestroy (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetName_f")]
        extern public static UInt16 AVCommandGetName (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetStatus_f")]
        extern public static Int16 AVCommandGetStatus (IntPtr cmd);
        /// <summary>
        /// create is a UInt16 flag and cabName an ANSI copy. The returned cabinet is a raw handle,
        /// of the same kind AVCommandPutCab takes as cabVal.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetCab_f")]
        extern public static IntPtr AVCommandGetCab (IntPtr cmd, [MarshalAs(UnmanagedType.LPStr)][In] string cabName, UInt16 create);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandPutCab_f")]
        extern public static void AVCommandPutCab (IntPtr cmd, [MarshalAs(UnmanagedType.LPStr)][In] string cabName, IntPtr cabVal);
        /// <summary>
        /// The setters return an Int16 status and the matching getters return nothing. A getter's
        /// result can only arrive through the IntPtr the caller passes, so that handle must already
        /// refer to an object native code can fill.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandSetParams_f")]
        extern public static Int16 AVCommandSetParams (IntPtr cmd, IntPtr _params);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetParams_f")]
        extern public static void AVCommandGetParams (IntPtr cmd, IntPtr _params);
        /// <summary>
        /// Config follows the same pattern: an Int16 status from the setter, and the getter fills
        /// the caller's handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandSetConfig_f")]
        extern public static Int16 AVCommandSetConfig (IntPtr cmd, IntPtr config);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetConfig_f")]
        extern public static void AVCommandGetConfig (IntPtr cmd, IntPtr config);
        /// <summary>
        /// There is no setter for props; the caller passes a handle for native code to fill.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetProps_f")]
        extern public static void AVCommandGetProps (IntPtr cmd, IntPtr props);
        /// <summary>
        /// Inputs follow the same setter and getter pattern as params and config.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandSetInputs_f")]
        extern public static Int16 AVCommandSetInputs (IntPtr cmd, IntPtr inputs);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetInputs_f")]
        extern public static void AVCommandGetInputs (IntPtr cmd, IntPtr inputs);
        /// <summary>
        /// Dialog, work, cancel, reset and UI policy all return an Int16 that the caller
        /// interprets.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandShowDialog_f")]
        extern public static Int16 AVCommandShowDialog (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandWork_f")]
        extern public static Int16 AVCommandWork (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandCancel_f")]
        extern public static Int16 AVCommandCancel (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandReset_f")]
        extern public static Int16 AVCommandReset (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetUIPolicy_f")]
        extern public static Int16 AVCommandGetUIPolicy (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetAVDoc_f")]
        extern public static IntPtr AVCommandGetAVDoc (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetPDDoc_f")]
        extern public static IntPtr AVCommandGetPDDoc (IntPtr cmd);
        /// <summary>
        /// The return type is a delegate, so the marshaler wraps the native function pointer.
        /// Nothing in this signature returns client data, unlike AVAppGetReportProc.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetReportProc_f")]
        extern public static ASReportProc AVCommandGetReportProc (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetProgressMonitor_f")]
        extern public static IntPtr AVCommandGetProgressMonitor (IntPtr cmd);
        /// <summary>
        /// Returns the command's cancel proc as a wrapped delegate; no client-data pointer
        /// accompanies it here.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandGetCancelProc_f")]
        extern public static ASCancelProc AVCommandGetCancelProc (IntPtr cmd);
        /// <summary>
        /// The handler record goes by ref under a UInt16 name, and AVAppFindCommandHandlerByName
        /// looks it up by the same name.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterCommandHandler_f")]
        extern public static void AVAppRegisterCommandHandler (UInt16 name, ref AVCommandHandlerRec handler);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppFindCommandHandlerByName_f")]
        extern public static IntPtr AVAppFindCommandHandlerByName (UInt16 name);
        /// <summary>
        /// Register, find and unregister for global commands exchange the same raw command handle;
        /// keep the handle to unregister it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterGlobalCommand_f")]
        extern public static void AVAppRegisterGlobalCommand (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppFindGlobalCommandByName_f")]
        extern public static IntPtr AVAppFindGlobalCommandByName (UInt16 name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterGlobalCommand_f")]
        extern public static void AVAppUnregisterGlobalCommand (IntPtr cmd);
        [DllImport("CommonLookGA.api", EntryPoint = "AVCommandExecute_f")]
        extern public static Int16 AVCommandExecute (IntPtr cmd);
        /// <summary>
        /// bCreate is a UInt16 flag. The file system and path come back through ref IntPtr outputs,
        /// which must be assigned before the call; the Int32 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAcquireSpecialFolderPathName_f")]
        extern public static Int32 AVAcquireSpecialFolderPathName (eAVSpecialCategory cat, eAVSpecialFolder fld, UInt16 bCreate, ref IntPtr asfs, ref IntPtr asp);
        /// <summary>
        /// cFile is an ANSI copy; outputs and result follow the folder variant above.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAcquireSpecialFilePathName_f")]
        extern public static Int32 AVAcquireSpecialFilePathName (eAVSpecialCategory cat, eAVSpecialFolder fld, [MarshalAs(UnmanagedType.LPStr)][In] string cFile, ref IntPtr asfs, ref IntPtr asp);
        /// <summary>
        /// The focused annotation is written through ref OPAQUE_64_BITS and the UInt16 result is
        /// raw, so read annot only when that result says one was found.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetFocusAnnot_f")]
        extern public static UInt16 AVPageViewGetFocusAnnot (IntPtr pageView, ref OPAQUE_64_BITS annot);
        /// <summary>
        /// focusAnnot is copied by value while opData goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetFocusAnnot_f")]
        extern public static UInt16 AVPageViewSetFocusAnnot (IntPtr pageView, OPAQUE_64_BITS focusAnnot, ref AVAnnotOpDataRec opData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewClearFocusAnnot_f")]
        extern public static UInt16 AVPageViewClearFocusAnnot (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewIsFocusAnnot_f")]
        extern public static UInt16 AVPageViewIsFocusAnnot (IntPtr pageView, OPAQUE_64_BITS annot);
        /// <summary>
        /// ref IntPtr addExt passes the address of a single IntPtr. To pass numAddExt entries, pass
        /// ref to element 0 of an IntPtr[]; IntPtr is blittable, so native code sees the
        /// consecutive entries directly, for example numAddExt 3 with ref arr[0]. baseName and
        /// baseExt come back as pointers.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUtilGetBaseNameAndExtensionByPathName_f")]
        extern public static UInt16 AVUtilGetBaseNameAndExtensionByPathName (ref ASFileSysRec fileSys, IntPtr pathName, Int32 numAddExt, ref IntPtr addExt, ref IntPtr baseName, ref IntPtr baseExt);
        /// <summary>
        /// Same extension-array rule as the path-name variant, with the file name given as a raw
        /// pointer instead of a file system record and path.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUtilGetBaseNameAndExtensionByString_f")]
        extern public static UInt16 AVUtilGetBaseNameAndExtensionByString (IntPtr fileName, Int32 numAddExt, ref IntPtr addExt, ref IntPtr baseName, ref IntPtr baseExt);
        /// <summary>
        /// ast is a raw text handle; the getter also returns an IntPtr, and the setter takes the
        /// same kinds of value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVIdentityGetText_f")]
        extern public static IntPtr AVIdentityGetText (eAVIdentity it, IntPtr ast);
        [DllImport("CommonLookGA.api", EntryPoint = "AVIdentitySetText_f")]
        extern public static void AVIdentitySetText (eAVIdentity it, IntPtr ast);
        /// <summary>
        /// annotOp is Int16; the UInt16 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewFocusAnnotPerformOp_f")]
        extern public static UInt16 AVPageViewFocusAnnotPerformOp (IntPtr pageView, Int16 annotOp);
        /// <summary>
        /// key is UInt16 and flags Int16. annotWillLoseFocus is written back through ref UInt16 and
        /// must be assigned first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewFilterKeyDownForFocusAnnot_f")]
        extern public static UInt16 AVPageViewFilterKeyDownForFocusAnnot (IntPtr pageView, UInt16 key, Int16 flags, ref UInt16 annotWillLoseFocus);
        /// <summary>
        /// name and title are separate ANSI copies; the new toolbar handle is what the AVToolBar
        /// functions take.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolBarNew_f")]
        extern public static IntPtr AVToolBarNew ([MarshalAs(UnmanagedType.LPStr)][In] string name, [MarshalAs(UnmanagedType.LPStr)][In] string title);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowCenter_f")]
        extern public static void AVWindowCenter (IntPtr win);
        /// <summary>
        /// The reverse of AVDocGetPDDoc: from a PDDoc handle to the viewer document, with
        /// IntPtr.Zero as the null case.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocFromPDDoc_f")]
        extern public static IntPtr AVDocFromPDDoc (IntPtr pdDoc);
        /// <summary>
        /// Like AVAppGetCancelProc, the delegate is wrapped from the returned pointer and its
        /// client data comes back through the ref IntPtr.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetReportProc_f")]
        extern public static ASReportProc AVAppGetReportProc (ref IntPtr asReportProcClientDataP);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocIsDead_f")]
        extern public static UInt16 AVDocIsDead (IntPtr avDoc);
        /// <summary>
        /// The bool, int, atom and double getters each take section and key as ANSI copies plus a
        /// default of the same type as their result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefBool_f")]
        extern public static UInt16 AVAppGetPrefBool ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key, UInt16 defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefInt_f")]
        extern public static Int32 AVAppGetPrefInt ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key, Int32 defVal);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefAtom_f")]
        extern public static UInt16 AVAppGetPrefAtom ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key, UInt16 defVal);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefDouble_f")]
        extern public static double AVAppGetPrefDouble ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key, double defVal);
        /// <summary>
        /// The string, text and cab getters return IntPtr rather than string, so the marshaler does
        /// not free the returned memory. Reading and any release are the caller's.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefString_f")]
        extern public static IntPtr AVAppGetPrefString ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefText_f")]
        extern public static IntPtr AVAppGetPrefText ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefCab_f")]
        extern public static IntPtr AVAppGetPrefCab ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key);
        /// <summary>
        /// Both results come back through ref IntPtr, which must be assigned before the call;
        /// IntPtr.Zero makes an unset result detectable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetPrefPathName_f")]
        extern public static void AVAppGetPrefPathName ([MarshalAs(UnmanagedType.LPStr)][In] string section, [MarshalAs(UnmanagedType.LPStr)][In] string key, ref IntPtr fileSysVal, ref IntPtr pathNameVal);
        /// <summary>
        /// The params record goes by ref and must be filled first; the Int32 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertWithParams_f")]
        extern public static Int32 AVAlertWithParams (ref AVAlertParamsRec _params);
        /// <summary>
        /// name is a raw pointer, not LPStr, so the caller supplies native text; AVAlertGetPref
        /// reads with the same name value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertSetPref_f")]
        extern public static void AVAlertSetPref (IntPtr name, Int32 nAnswer);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertGetPref_f")]
        extern public static Int32 AVAlertGetPref (IntPtr name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAlertResetPrefs_f")]
        extern public static void AVAlertResetPrefs ();
        /// <summary>
        /// Like AVDocPerformAction, but also passes a context record by ref; action itself is still
        /// copied by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPerformActionEx_f")]
        extern public static void AVDocPerformActionEx (IntPtr doc, OPAQUE_64_BITS action, ref AVActionContextRec data);
        /// <summary>
        /// The count is a UInt16 and AVExtensionAcquireInfo takes a UInt16 index. Loop with an int
        /// and cast each index; a count of 0 makes no calls.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVExtensionGetNumPlugIns_f")]
        extern public static UInt16 AVExtensionGetNumPlugIns ();
        /// <summary>
        /// Returns the info as a raw pointer, while AVExtensionReleaseInfo takes AVExtensionInfoRec
        /// by ref. Copy with Marshal.PtrToStructure before releasing.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVExtensionAcquireInfo_f")]
        extern public static IntPtr AVExtensionAcquireInfo (UInt16 nIndex);
        [DllImport("CommonLookGA.api", EntryPoint = "AVExtensionReleaseInfo_f")]
        extern public static void AVExtensionReleaseInfo (ref AVExtensionInfoRec info);
        /// <summary>
        /// Device coordinates are Int32 pairs, while info goes by ref as an ASFixedPoint the call
        /// writes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDeviceToInfo_f")]
        extern public static void AVPageViewDeviceToInfo (IntPtr pageView, Int32 x, Int32 y, ref ASFixedPoint info);
        /// <summary>
        /// The reverse of the call above: info is read by ref and x and y are written back through
        /// ref Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInfoToDevice_f")]
        extern public static void AVPageViewInfoToDevice (IntPtr pageView, ref ASFixedPoint info, ref Int32 x, ref Int32 y);
        /// <summary>
        /// pt and info both go by ref, and one is read while the other is written; the call below
        /// swaps the roles.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewPointToInfo_f")]
        extern public static void AVPageViewPointToInfo (IntPtr pageView, ref ASFixedPoint pt, ref ASFixedPoint info);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInfoToPoint_f")]
        extern public static void AVPageViewInfoToPoint (IntPtr pageView, ref ASFixedPoint info, ref ASFixedPoint pt);
        /// <summary>
        /// updateType is Int16 and data an untyped pointer whose meaning depends on it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewUpdateInfoPanel_f")]
        extern public static void AVPageViewUpdateInfoPanel (IntPtr pageView, Int16 updateType, IntPtr data);
        /// <summary>
        /// name is an ANSI copy; IntPtr.Zero stands for no toolbar.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetToolBarByName_f")]
        extern public static IntPtr AVAppGetToolBarByName ([MarshalAs(UnmanagedType.LPStr)][In] string name);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetLanguageEncoding_f")]
        extern public static Int32 AVAppGetLanguageEncoding ();
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewScrollToAnnot_f")]
        extern public static void AVPageViewScrollToAnnot (IntPtr pageView, OPAQUE_64_BITS annot);
        /// <summary>
        /// turnOn is a UInt16 flag and timeLimit unsigned; a negative int cast to UInt32 wraps to a
        /// very large value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysSetWaitCursor_f")]
        extern public static void AVSysSetWaitCursor (UInt16 turnOn, UInt32 timeLimit);
        /// <summary>
        /// obj and opr are UInt32 values passed as-is; the UInt16 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPermRequest_f")]
        extern public static UInt16 AVDocPermRequest (IntPtr doc, UInt32 obj, UInt32 opr);
        /// <summary>
        /// Suspend and resume are a pair of separate calls; an exception between them skips the
        /// resume unless wrapped in try/finally.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSuspendOffscreenDrawing_f")]
        extern public static void AVPageViewSuspendOffscreenDrawing (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewResumeOffscreenDrawing_f")]
        extern public static void AVPageViewResumeOffscreenDrawing (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppDidOrWillSwitchForDialog_f")]
        extern public static UInt16 AVAppDidOrWillSwitchForDialog ();
        /// <summary>
        /// yieldTimeout is a double passed by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppYieldToOtherApps_f")]
        extern public static void AVAppYieldToOtherApps (double yieldTimeout);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowEnsureInBounds_f")]
        extern public static void AVWindowEnsureInBounds (IntPtr win);
        /// <summary>
        /// Returns a new menu handle distinct from the source; the caller tracks it like one from
        /// AVMenuNew.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuClone_f")]
        extern public static IntPtr AVMenuClone (IntPtr menu);
        /// <summary>
        /// The scroll origin is given as Int32 device coordinates.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewScrollTo_f")]
        extern public static void AVPageViewScrollTo (IntPtr pageView, Int32 xOrigin, Int32 yOrigin);
        /// <summary>
        /// Registered delegates must stay reachable until unregistered. The matching unregister
        /// call takes an IntPtr, so keep the delegate and get its pointer with
        /// Marshal.GetFunctionPointerForDelegate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForPageViewAdjustCursor_f")]
        extern public static void AVAppRegisterForPageViewAdjustCursor (AVPageViewCursorProc cursorProc, IntPtr data);
        /// <summary>
        /// Same register and unregister pattern as the cursor proc: a delegate here, an IntPtr from
        /// the same instance when unregistering.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForPageViewClicks_f")]
        extern public static void AVAppRegisterForPageViewClicks (AVPageViewClickProc clickProc, IntPtr data);
        /// <summary>
        /// Same pattern for drawing; AVAppUnregisterForPageViewDrawing and the Ex form both take
        /// the pointer as IntPtr.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForPageViewDrawing_f")]
        extern public static void AVAppRegisterForPageViewDrawing (AVPageViewDrawProc proc, IntPtr data);
        /// <summary>
        /// Two overloads bind this export. This one passes an ASFileSysRec by ref; the next passes
        /// fileSys as an IntPtr so IntPtr.Zero can be sent when no record is given. C# picks the
        /// overload from the argument type.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromFileWithParams_f")]
        extern public static IntPtr AVDocOpenFromFileWithParams (IntPtr pathName, ref ASFileSysRec fileSys, IntPtr tempTitle, ref AVDocOpenParamsRec _params);
        /// <summary>
        /// fileSys as IntPtr lets the caller pass IntPtr.Zero or an address of a record already in
        /// unmanaged memory; params still goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromFileWithParams_f")]
        extern public static IntPtr AVDocOpenFromFileWithParams (IntPtr pathName, IntPtr fileSys, IntPtr tempTitle, ref AVDocOpenParamsRec _params);
        /// <summary>
        /// Opens from a PDDoc handle; tempTitle is a raw pointer and params goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromPDDocWithParams_f")]
        extern public static IntPtr AVDocOpenFromPDDocWithParams (IntPtr pdDoc, IntPtr tempTitle, ref AVDocOpenParamsRec _params);
        /// <summary>
        /// Same shape for an open file handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromASFileWithParams_f")]
        extern public static IntPtr AVDocOpenFromASFileWithParams (IntPtr file, IntPtr tempTitle, ref AVDocOpenParamsRec _params);
        /// <summary>
        /// The print params record goes by ref and must be filled before the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPrintPagesWithParams_f")]
        extern public static void AVDocPrintPagesWithParams (IntPtr doc, ref AVDocPrintParamsRec _params);
        /// <summary>
        /// Get fills the caller's AVDocViewDefRec and Set reads one, so a view can be captured,
        /// adjusted and applied back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetViewDef_f")]
        extern public static void AVDocGetViewDef (IntPtr doc, ref AVDocViewDefRec viewDef);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetViewDef_f")]
        extern public static void AVDocSetViewDef (IntPtr doc, ref AVDocViewDefRec viewDef);
        /// <summary>
        /// Returns a selection server by UInt16 type; AVDocRegisterSelectionServer takes the server
        /// record by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetSelectionServerByType_f")]
        extern public static IntPtr AVDocGetSelectionServerByType (UInt16 type);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocRegisterSelectionServer_f")]
        extern public static UInt16 AVDocRegisterSelectionServer (ref AVDocSelectionServerRec server);

        /// <summary>
        /// The aperture is written into the caller's AVRect through ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetAperture_f")]
        extern public static void AVPageViewGetAperture (IntPtr pageView, ref AVRect rect);
        /// <summary>
        /// favorLeft and favorTop are UInt16 flags and margin an Int32; rect is read by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewScrollToRect_f")]
        extern public static void AVPageViewScrollToRect (IntPtr pageView, ref AVRect rect, UInt16 favorLeft, UInt16 favorTop, Int32 margin);
        /// <summary>
        /// area goes by ref and is read for this call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInvalidateRect_f")]
        extern public static void AVPageViewInvalidateRect (IntPtr pageView, ref AVRect area);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInvertRect_f")]
        extern public static void AVPageViewInvertRect (IntPtr pageView, ref AVRect rect, UInt16 highlight);
        /// <summary>
        /// ref Int32 dashArray passes one int's address. For several values, pass ref to element 0
        /// of an int[] with arrayLen set to its length, for example new int[] {3, 2} with arrayLen
        /// 2. Int32 is blittable, so native code sees the whole run.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawRectOutline_f")]
        extern public static void AVPageViewDrawRectOutline (IntPtr pageView, ref AVRect rect, Int32 lineWidth, ref Int32 dashArray, Int32 arrayLen);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawRect_f")]
        extern public static void AVPageViewDrawRect (IntPtr pageView, ref AVRect rect);
        /// <summary>
        /// annot is copied by value, and its rectangle is written into the caller's AVRect.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetAnnotRect_f")]
        extern public static void AVPageViewGetAnnotRect (IntPtr pageView, OPAQUE_64_BITS anAnnot, ref AVRect rect);
        /// <summary>
        /// Page rectangle to device: p is read and rect written, both by ref. The call below swaps
        /// the direction.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewRectToDevice_f")]
        extern public static void AVPageViewRectToDevice (IntPtr pageView, ref ASFixedRect p, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDeviceRectToPage_f")]
        extern public static void AVPageViewDeviceRectToPage (IntPtr pageView, ref AVRect rect, ref ASFixedRect p);
        /// <summary>
        /// cosObj is copied by value and r passed by ref; the Ex form below adds a matrix, also by
        /// ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawCosObj_f")]
        extern public static void AVPageViewDrawCosObj (IntPtr pageView, OPAQUE_64_BITS cosObj, ref AVRect r);
        /// <summary>
        /// down is a UInt16 flag; rr goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInsetRect_f")]
        extern public static void AVPageViewInsetRect (IntPtr pageView, ref AVRect rr, UInt16 down);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawCosObjEx_f")]
        extern public static void AVPageViewDrawCosObjEx (IntPtr pageView, OPAQUE_64_BITS cosObj, ref AVRect r, ref ASFixedMatrix matrix);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawAnnotSequence_f")]
        extern public static void AVPageViewDrawAnnotSequence (IntPtr pv, OPAQUE_64_BITS an, ref AVRect bbox);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetGrayRect_f")]
        extern public static void AVPageViewGetGrayRect (IntPtr pageView, ref AVRect greyRect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGhostRectOutline_f")]
        extern public static void AVPageViewGhostRectOutline (IntPtr pageView, ref AVRect rect);
        /// <summary>
        /// rect goes by ref, bMidpoints is 0 or 1, and x and y are device coordinates; the Int16
        /// result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVRectHandleHitTest_f")]
        extern public static Int16 AVRectHandleHitTest (ref AVRect rect, UInt16 bMidpoints, Int32 x, Int32 y);
        /// <summary>
        /// Same dash-array rule as AVPageViewDrawRectOutline: pass ref arr[0] with arrayLen equal
        /// to the number of entries.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawRectOutlineWithHandles_f")]
        extern public static void AVPageViewDrawRectOutlineWithHandles (IntPtr pageView, ref AVRect rect, UInt16 bMidpoints, UInt16 bThin, ref Int32 dashArray, Int32 arrayLen);
        /// <summary>
        /// x and y are written back through ref Int32 and must be assigned first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetMousePosition_f")]
        extern public static void AVPageViewGetMousePosition (IntPtr pageView, ref Int32 x, ref Int32 y);
        /// <summary>
        /// The start point is by value, and the dragged rectangle is written into resultRect.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDragOutNewRect_f")]
        extern public static void AVPageViewDragOutNewRect (IntPtr pageView, Int32 xStart, Int32 yStart, ref AVRect resultRect);
        /// <summary>
        /// startRect and extrema are read and resultRect is written, all by ref. dragType is an
        /// Int32 chosen by the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDragRect_f")]
        extern public static void AVPageViewDragRect (IntPtr pageView, Int32 xStart, Int32 yStart, ref AVRect startRect, ref AVRect resultRect, Int32 dragType, ref AVRect extrema);
        /// <summary>
        /// The UInt16 result is raw. The hit annotation comes back through ref OPAQUE_64_BITS, and
        /// only the result says whether it was set.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewIsAnnotAtPoint_f")]
        extern public static UInt16 AVPageViewIsAnnotAtPoint (IntPtr pageView, Int32 xHit, Int32 yHit, ref OPAQUE_64_BITS hitAnnot);
        /// <summary>
        /// Same hit-test pattern for beads, written through ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewIsBeadAtPoint_f")]
        extern public static UInt16 AVPageViewIsBeadAtPoint (IntPtr pageView, Int32 xHit, Int32 yHit, ref OPAQUE_64_BITS beadP);
        /// <summary>
        /// Device x and y go by value, and the page point is written into the caller's
        /// ASFixedPoint.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDevicePointToPage_f")]
        extern public static void AVPageViewDevicePointToPage (IntPtr pageView, Int32 x, Int32 y, ref ASFixedPoint p);
        /// <summary>
        /// current is an existing text-selection handle or IntPtr.Zero, and the returned handle is
        /// a separate value the caller tracks.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewTrackText_f")]
        extern public static IntPtr AVPageViewTrackText (IntPtr pageView, Int32 xHit, Int32 yHit, IntPtr current);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewPointInText_f")]
        extern public static UInt16 AVPageViewPointInText (IntPtr pageView, Int32 xHit, Int32 yHit, IntPtr pdText);
        /// <summary>
        /// choice is an Int32 by value and rightMouse a flag; the chosen item comes back as a raw
        /// handle, with IntPtr.Zero as the null case.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDoPopupMenu_f")]
        extern public static IntPtr AVPageViewDoPopupMenu (IntPtr pageView, IntPtr menu, Int32 xHit, Int32 yHit, UInt16 rightMouse, Int32 choice);
        /// <summary>
        /// flags is Int32, xHot and yHot device values; rect is read and p written, both by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDeviceRectToPageRZ_f")]
        extern public static void AVPageViewDeviceRectToPageRZ (IntPtr pageView, Int32 flags, Int32 xHot, Int32 yHot, ref AVRect rect, ref ASFixedRect p);
        /// <summary>
        /// x and y go by ref and are updated in place, so the caller's variables hold the snapped
        /// point afterwards.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSnapPoint_f")]
        extern public static void AVPageViewSnapPoint (IntPtr pageView, ref Int32 x, ref Int32 y, Int16 direction);
        /// <summary>
        /// Like AVPageViewGetMousePosition, with the same in-place ref outputs, but snapped in the
        /// Int16 direction.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetMousePositionSnapped_f")]
        extern public static void AVPageViewGetMousePositionSnapped (IntPtr pageView, ref Int32 x, ref Int32 y, Int16 direction);
        /// <summary>
        /// cursorArray is ref IntPtr, so several cursors go as ref to element 0 of an IntPtr[] with
        /// nCursors as its length. The Int32 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDragOutNewRectSnapped_f")]
        extern public static Int32 AVPageViewDragOutNewRectSnapped (IntPtr pageView, Int32 xStart, Int32 yStart, ref AVRect resultRect, ref IntPtr cursorArray, Int16 nCursors);
        /// <summary>
        /// Combines the drag-rect arguments with the same cursor-array rule as the call above.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDragRectSnapped_f")]
        extern public static Int32 AVPageViewDragRectSnapped (IntPtr pageView, Int32 xStart, Int32 yStart, ref AVRect startRect, ref AVRect resultRect, Int32 dragType, ref AVRect extrema, ref IntPtr cursorArray, Int16 nCursors);
        /// <summary>
        /// modifiers is a UInt32, the same width AVSysGetModifiers returns. startRect and extrema
        /// are read and resultRect is written, all by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSnapRect_f")]
        extern public static void AVPageViewSnapRect (IntPtr pageView, Int32 xStart, Int32 yStart, Int32 xNow, Int32 yNow, ref AVRect startRect, ref AVRect resultRect, Int32 handleType, UInt32 modifiers, ref AVRect extrema);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewInvertRectOutline_f")]
        extern public static void AVPageViewInvertRectOutline (IntPtr pageView, ref AVRect rect);
        /// <summary>
        /// p is read by ref, and device x and y are written back through ref Int32.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewPointToDevice_f")]
        extern public static void AVPageViewPointToDevice (IntPtr pageView, ref ASFixedPoint p, ref Int32 x, ref Int32 y);
        /// <summary>
        /// annotType and belowOthers are UInt16 values. The found annotation is written through
        /// ref, guarded by the UInt16 result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewIsAnnotOfTypeAtPoint_f")]
        extern public static UInt16 AVPageViewIsAnnotOfTypeAtPoint (IntPtr pageView, Int32 xHit, Int32 yHit, UInt16 annotType, UInt16 belowOthers, ref OPAQUE_64_BITS annot);
        /// <summary>
        /// The argument order puts anAnnot before pageView, unlike the other AVPageView calls here,
        /// so positional arguments must follow this order.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetAnnotLocation_f")]
        extern public static void AVPageViewSetAnnotLocation (OPAQUE_64_BITS anAnnot, IntPtr pageView, Int32 x, Int32 y);
        /// <summary>
        /// Annotation handler and tool records go by ref. If native code keeps them after
        /// returning, the records and their delegates must outlive the call, not live in a
        /// temporary local.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterAnnotHandler_f")]
        extern public static void AVAppRegisterAnnotHandler (ref AVAnnotHandlerRec handler);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterTool_f")]
        extern public static void AVAppRegisterTool (ref AVToolRec tool);
        /// <summary>
        /// layer is Int32 and flags UInt32, and the handler record goes by ref. The returned window
        /// handle pairs with AVWindowDestroy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowNew_f")]
        extern public static IntPtr AVWindowNew (Int32 layer, UInt32 flags, ref AVWindowHandlerRec handler, IntPtr owner);
        /// <summary>
        /// Wraps an existing platform window handle, such as one from AVWindowGetPlatformThing, in
        /// a new window handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowNewFromPlatformThing_f")]
        extern public static IntPtr AVWindowNewFromPlatformThing (Int32 layer, UInt32 flags, ref AVWindowHandlerRec handler, IntPtr owner, IntPtr platformThing);
        /// <summary>
        /// Frame, interior and min/max getters write into the caller's AVRect; the setters read
        /// from it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetFrame_f")]
        extern public static void AVWindowGetFrame (IntPtr win, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowSetFrame_f")]
        extern public static void AVWindowSetFrame (IntPtr win, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetInterior_f")]
        extern public static void AVWindowGetInterior (IntPtr win, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowInvalidateRect_f")]
        extern public static void AVWindowInvalidateRect (IntPtr win, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetMinMaxSize_f")]
        extern public static void AVWindowGetMinMaxSize (IntPtr win, ref AVRect rect);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowSetMinMaxSize_f")]
        extern public static void AVWindowSetMinMaxSize (IntPtr win, ref AVRect rect);
        /// <summary>
        /// type is Int16, and the identifier is written into the caller's ASUUID through ref; the
        /// result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetUUID_f")]
        extern public static UInt16 AVAppGetUUID (Int16 type, ref ASUUID dst);
        /// <summary>
        /// fname is a raw pointer while the mime-type variant takes an ANSI copy; itype is Int16 in
        /// each icon lookup.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetIconFromFilename_f")]
        extern public static IntPtr AVSysGetIconFromFilename (IntPtr fname, Int16 itype);
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetIconFromMimeType_f")]
        extern public static IntPtr AVSysGetIconFromMimeType ([MarshalAs(UnmanagedType.LPStr)][In] string mimeType, Int16 itype);
        /// <summary>
        /// type and creator are UInt32 values passed as-is.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetIconFromTypeAndCreator_f")]
        extern public static IntPtr AVSysGetIconFromTypeAndCreator (UInt32 type, UInt32 creator, Int16 itype);
        /// <summary>
        /// Stream conversion mirrors the path form: an Int16 status, with the new document written
        /// through ref IntPtr outPDDoc.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertStreamToPDFWithHandler_f")]
        extern public static Int16 AVConversionConvertStreamToPDFWithHandler (ref AVConversionToPDFHandlerRec inHandler, IntPtr inSettings, UInt32 flags, IntPtr stream, IntPtr metaData, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor);
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertStreamFromPDFWithHandler_f")]
        extern public static Int16 AVConversionConvertStreamFromPDFWithHandler (ref AVConversionFromPDFHandlerRec inHandler, IntPtr inSettings, UInt32 flags, IntPtr inPDDoc, IntPtr stream, IntPtr metaData, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// The source here is a structure node handle instead of a document; the other arguments
        /// match the stream-from-PDF form.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertStreamFromStructNodeWithHandler_f")]
        extern public static Int16 AVConversionConvertStreamFromStructNodeWithHandler (ref AVConversionFromPDFHandlerRec inHandler, IntPtr inSettings, UInt32 flags, IntPtr inStructNode, IntPtr stream, IntPtr metaData, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// mimeType is an ANSI copy; outPDDoc and statusMonitor go by ref as in the other
        /// conversion calls.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVConversionConvertStreamToPDF_f")]
        extern public static Int16 AVConversionConvertStreamToPDF (UInt32 flags, [MarshalAs(UnmanagedType.LPStr)][In] string mimeType, IntPtr stream, IntPtr metaData, ref IntPtr outPDDoc, ref AVStatusMonitorProcsRec statusMonitor);
        /// <summary>
        /// x and y are Int16, narrower than the Int32 coordinates elsewhere. A cast from int wraps
        /// outside -32768 to 32767, for example 40000 becomes -25536.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuDoPopUp_f")]
        extern public static IntPtr AVMenuDoPopUp (IntPtr menu, Int16 x, Int16 y, UInt16 rightButton, Int32 choice);
        /// <summary>
        /// Count and index are both UInt32. Loop with an unsigned variable from 0 while below the
        /// count, which makes no calls when the count is 0.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetNumPageViews_f")]
        extern public static UInt32 AVDocGetNumPageViews (IntPtr avDoc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetNthPageView_f")]
        extern public static IntPtr AVDocGetNthPageView (IntPtr avDoc, UInt32 n);
        /// <summary>
        /// The ParamString variants add one more ANSI string s after the params record; the rest
        /// matches the WithParams forms.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromFileWithParamString_f")]
        extern public static IntPtr AVDocOpenFromFileWithParamString (IntPtr pathName, ref ASFileSysRec fileSys, IntPtr tempTitle, ref AVDocOpenParamsRec p, [MarshalAs(UnmanagedType.LPStr)][In] string s);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromPDDocWithParamString_f")]
        extern public static IntPtr AVDocOpenFromPDDocWithParamString (IntPtr pdDoc, IntPtr tempTitle, ref AVDocOpenParamsRec p, [MarshalAs(UnmanagedType.LPStr)][In] string s);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromASFileWithParamString_f")]
        extern public static IntPtr AVDocOpenFromASFileWithParamString (IntPtr file, IntPtr tempTitle, ref AVDocOpenParamsRec p, [MarshalAs(UnmanagedType.LPStr)][In] string s);
        /// <summary>
        /// Each help call takes ANSI copies of its strings and returns a raw UInt16.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppHelpShowContents_f")]
        extern public static UInt16 AVAppHelpShowContents ([MarshalAs(UnmanagedType.LPStr)][In] string fileName, [MarshalAs(UnmanagedType.LPStr)][In] string contentTag);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppHelpSearch_f")]
        extern public static UInt16 AVAppHelpSearch ([MarshalAs(UnmanagedType.LPStr)][In] string fileName, [MarshalAs(UnmanagedType.LPStr)][In] string searchText);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppHelpShowIndex_f")]
        extern public static UInt16 AVAppHelpShowIndex ([MarshalAs(UnmanagedType.LPStr)][In] string fileName);
        /// <summary>
        /// p goes by ref and doSearch is a UInt16 flag.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppOpenHelpFileWithParams_f")]
        extern public static UInt16 AVAppOpenHelpFileWithParams ([MarshalAs(UnmanagedType.LPStr)][In] string fileName, UInt16 doSearch, ref AVDocOpenParamsRec p);
        /// <summary>
        /// Animation icons are added one handle at a time, and the count getter reports how many
        /// are held.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonAddAnimationIcon_f")]
        extern public static void AVToolButtonAddAnimationIcon (IntPtr button, IntPtr newIcon);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetAnimationIconCount_f")]
        extern public static Int32 AVToolButtonGetAnimationIconCount (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonStartAnimation_f")]
        extern public static void AVToolButtonStartAnimation (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonStopAnimation_f")]
        extern public static void AVToolButtonStopAnimation (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonIsAnimationRunning_f")]
        extern public static UInt16 AVToolButtonIsAnimationRunning (IntPtr button);
        /// <summary>
        /// The period is Int32 in both the setter and the getter below.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetAnimationPeriod_f")]
        extern public static void AVToolButtonSetAnimationPeriod (IntPtr button, Int32 newPeriod);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetAnimationPeriod_f")]
        extern public static Int32 AVToolButtonGetAnimationPeriod (IntPtr button);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonRemoveAnimationIcons_f")]
        extern public static void AVToolButtonRemoveAnimationIcons (IntPtr button);
        /// <summary>
        /// The title is a raw text handle rather than a string, while name is still an ANSI copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuNewWithASText_f")]
        extern public static IntPtr AVMenuNewWithASText (IntPtr title, [MarshalAs(UnmanagedType.LPStr)][In] string name, IntPtr owner);
        /// <summary>
        /// The getter returns void, so the title can only come back through the handle the caller
        /// passes; that handle must already refer to a text object.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuGetTitleAsASText_f")]
        extern public static void AVMenuGetTitleAsASText (IntPtr menu, IntPtr title);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemNewWithASText_f")]
        extern public static IntPtr AVMenuItemNewWithASText (IntPtr title, [MarshalAs(UnmanagedType.LPStr)][In] string name, IntPtr submenu, UInt16 longMenusOnly, byte shortcut, Int16 flags, IntPtr icon, IntPtr owner);
        /// <summary>
        /// Same void getter pattern: native code fills the caller's text handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemGetTitleAsASText_f")]
        extern public static void AVMenuItemGetTitleAsASText (IntPtr menuItem, IntPtr title);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetTitleWithASText_f")]
        extern public static void AVMenuItemSetTitleWithASText (IntPtr menuItem, IntPtr title);
        /// <summary>
        /// Window title get and set also work on text handles, not strings.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetTitle_f")]
        extern public static void AVWindowGetTitle (IntPtr win, IntPtr title);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowSetTitle_f")]
        extern public static void AVWindowSetTitle (IntPtr win, IntPtr newTitle);
        /// <summary>
        /// Two overloads bind this export: by-ref ASFileSysRec here, and an IntPtr below for
        /// IntPtr.Zero or an already unmanaged record.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromFile_f")]
        extern public static IntPtr AVDocOpenFromFile (IntPtr pathName, ref ASFileSysRec fileSys, IntPtr tempTitle);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromFile_f")]
        extern public static IntPtr AVDocOpenFromFile (IntPtr pathName, IntPtr fileSys, IntPtr tempTitle);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocOpenFromPDDoc_f")]
        extern public static IntPtr AVDocOpenFromPDDoc (IntPtr doc, IntPtr tempTitle);
        /// <summary>
        /// Unlike the ByPathName variant, baseName is a plain IntPtr by value, so native code can
        /// only write into an object it already refers to. addExt keeps the array rule.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUtilGetBaseNameAndExtensionEx_f")]
        extern public static UInt16 AVUtilGetBaseNameAndExtensionEx (ref ASFileSysRec fileSys, IntPtr pathName, IntPtr fileName, Int32 numAddExt, ref IntPtr addExt, IntPtr baseName, ref IntPtr baseExt);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAcquireSpecialFilePathNameWithASText_f")]
        extern public static Int32 AVAcquireSpecialFilePathNameWithASText (eAVSpecialCategory cat, eAVSpecialFolder fld, IntPtr fileName, ref IntPtr asfs, ref IntPtr asp);
        /// <summary>
        /// The chosen paths come back as a pointer plus a UInt16 count. If that pointer addresses
        /// an array of pointers, entry i lies at offset i * IntPtr.Size, read with
        /// Marshal.ReadIntPtr; for i = 2 in a 64-bit process that is offset 16. ioChosenFilterIndex
        /// is both read and written.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppOpenDialog_f")]
        extern public static UInt16 AVAppOpenDialog (ref AVOpenSaveDialogParamsRec dialogParams, ref IntPtr outFileSys, ref IntPtr outASPathNames, ref UInt16 outNumASPathNames, ref Int16 ioChosenFilterIndex);
        /// <summary>
        /// Single-path save dialog: one path pointer out, with the filter index in and out.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSaveDialog_f")]
        extern public static UInt16 AVAppSaveDialog (ref AVOpenSaveDialogParamsRec dialogParams, ref IntPtr outFileSys, ref IntPtr outASPathName, ref Int16 ioChosenFilterIndex);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppChooseFolderDialog_f")]
        extern public static UInt16 AVAppChooseFolderDialog (ref AVOpenSaveDialogParamsRec dialogParams, ref IntPtr outFileSys, ref IntPtr outASPathName);
        /// <summary>
        /// nInks is an Int32 count passed alongside the ref record; AVPageViewGetNumVisibleInks
        /// reports the current count.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetVisibleInks_f")]
        extern public static void AVPageViewSetVisibleInks (IntPtr pageView, Int32 nInks, ref PDPageInkRec inks);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSetInkPreview_f")]
        extern public static void AVPageViewSetInkPreview (IntPtr pageView, UInt16 inkPreview);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetNumVisibleInks_f")]
        extern public static Int32 AVPageViewGetNumVisibleInks (IntPtr pageView);
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetVisibleInks_f")]
        extern public static void AVPageViewGetVisibleInks (IntPtr pageView, ref PDPageInkRec inks);
        /// <summary>
        /// inkVectorLength goes by ref as a UInt32, so it is sent in and may be updated; the UInt16
        /// result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetPixelInformationAtPoint_f")]
        extern public static UInt16 AVPageViewGetPixelInformationAtPoint (IntPtr pageView, Int32 x, Int32 y, ref AVInkValue inkVector, ref UInt32 inkVectorLength);
        /// <summary>
        /// The handler record goes by ref and undoData is an untyped pointer; AVUndoSetData and
        /// AVUndoGetData replace and read that pointer later.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUndoNew_f")]
        extern public static IntPtr AVUndoNew (IntPtr doc, ref AVUndoHandlerRec handler, IntPtr undoData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVUndoSetData_f")]
        extern public static void AVUndoSetData (IntPtr undo, IntPtr handlerData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVUndoGetData_f")]
        extern public static IntPtr AVUndoGetData (IntPtr undo);
        [DllImport("CommonLookGA.api", EntryPoint = "AVUndoGetAVDoc_f")]
        extern public static IntPtr AVUndoGetAVDoc (IntPtr undo);
        /// <summary>
        /// The type comes back as an IntPtr, while AVDocGetTopUndo takes desiredType as an ANSI
        /// string. To compare them, read the pointer into a string with Marshal.PtrToStringAnsi
        /// first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVUndoGetType_f")]
        extern public static IntPtr AVUndoGetType (IntPtr undo);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocClearUndos_f")]
        extern public static void AVDocClearUndos (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetTopUndo_f")]
        extern public static IntPtr AVDocGetTopUndo (IntPtr doc, [MarshalAs(UnmanagedType.LPStr)][In] string desiredType);
        /// <summary>
        /// Begin and end undo operations are separate calls; end takes raw undo and redo title
        /// handles.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocBeginUndoOperation_f")]
        extern public static void AVDocBeginUndoOperation (IntPtr doc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocEndUndoOperation_f")]
        extern public static void AVDocEndUndoOperation (IntPtr doc, IntPtr undoTitle, IntPtr redoTitle);
        /// <summary>
        /// trans is copied by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawNowWithTransition_f")]
        extern public static void AVPageViewDrawNowWithTransition (IntPtr pageView, OPAQUE_64_BITS trans);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocPrintSeparations_f")]
        extern public static void AVDocPrintSeparations (ref AVDocPrintSepsParamsRec _params);
        /// <summary>
        /// The Ex forms pass the view definition as a raw pointer, whereas AVDocGetViewDef uses a
        /// by-ref AVDocViewDefRec.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetViewDefEx_f")]
        extern public static void AVDocGetViewDefEx (IntPtr doc, IntPtr viewDef);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetViewDefEx_f")]
        extern public static void AVDocSetViewDefEx (IntPtr doc, IntPtr viewDef);
        /// <summary>
        /// DoModal and EndModal both take the window handle and return a raw UInt16.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowDoModal_f")]
        extern public static UInt16 AVWindowDoModal (IntPtr window);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowEndModal_f")]
        extern public static UInt16 AVWindowEndModal (IntPtr window);
        [DllImport("CommonLookGA.api", EntryPoint = "AVSysGetUsePenForInput_f")]
        extern public static UInt16 AVSysGetUsePenForInput ();
        /// <summary>
        /// pt goes by ref and is updated in place.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewSnapPointEx_f")]
        extern public static void AVPageViewSnapPointEx (IntPtr pageView, ref ASFixedPoint pt, Int16 direction);
        /// <summary>
        /// The whole drag is described by one params record by ref; the Int32 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDragRectSnappedEx_f")]
        extern public static Int32 AVPageViewDragRectSnappedEx (ref AVDragRectParamsRec _params);
        /// <summary>
        /// The tooltip delegate is kept by native code for later calls. Hold it in a field for the
        /// button's lifetime.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetComputeTooltipProc_f")]
        extern public static void AVToolButtonSetComputeTooltipProc (IntPtr button, AVComputeTooltipProc proc, IntPtr clientData);
        /// <summary>
        /// labelText is a raw text handle and priority an Int16. The getter returns priority
        /// through ref Int16 and fills resultText.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetLabelText_f")]
        extern public static void AVToolButtonSetLabelText (IntPtr button, IntPtr labelText, Int16 priority);
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonGetLabelText_f")]
        extern public static UInt16 AVToolButtonGetLabelText (IntPtr button, IntPtr resultText, ref Int16 priority);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemClone_f")]
        extern public static IntPtr AVMenuItemClone (IntPtr menuItem);
        /// <summary>
        /// The params record goes by ref and must be filled before the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetLanguageWithParams_f")]
        extern public static UInt16 AVAppGetLanguageWithParams (ref AVAppLanguageParamsRec _params);
        /// <summary>
        /// eDataFormat is Int16 and numRecs UInt32; dataRecs goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppCreateIconBundle6_f")]
        extern public static IntPtr AVAppCreateIconBundle6 (Int16 eDataFormat, ref AVIconDataRec dataRecs, UInt32 numRecs);
        /// <summary>
        /// Same lifetime rule for the notify-tooltip delegate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetNotifyTooltipProc_f")]
        extern public static void AVToolButtonSetNotifyTooltipProc (IntPtr button, AVNotifyTooltipProc proc, IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetBorderWidths_f")]
        extern public static void AVWindowGetBorderWidths (IntPtr win, ref AVRect rect);
        /// <summary>
        /// x and y are separate ref Int32 arguments. Pass ref xs[0] and ref ys[0] of two int arrays
        /// of length numPoints, for example a triangle {0, 10, 5} and {0, 0, 8} with numPoints 3.
        /// invert is 0 or 1.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawPolygon_f")]
        extern public static void AVPageViewDrawPolygon (IntPtr pageView, ref Int32 x, ref Int32 y, UInt32 numPoints, UInt16 invert);
        /// <summary>
        /// Same coordinate-array rule as AVPageViewDrawPolygon.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewDrawPolygonOutline_f")]
        extern public static void AVPageViewDrawPolygonOutline (IntPtr pageView, ref Int32 x, ref Int32 y, UInt32 numPoints, UInt16 invert);
        /// <summary>
        /// panelURL is an ANSI copy, while icon, title and urlDirectory are raw handles.
        /// showInHomepage is a flag and sortKey unsigned.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterHowToPanel_f")]
        extern public static void AVAppRegisterHowToPanel (UInt16 panelName, [MarshalAs(UnmanagedType.LPStr)][In] string panelURL, IntPtr panelIcon, IntPtr panelTitle, UInt16 showInHomepage, IntPtr urlDirectory, UInt32 sortKey);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSetHowToPanelAutoShowText_f")]
        extern public static void AVAppSetHowToPanelAutoShowText (UInt16 panelName, IntPtr checkBoxText);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppGetHowToPanelAutoShow_f")]
        extern public static UInt16 AVAppGetHowToPanelAutoShow (UInt16 panelName);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSetHowToPanelAutoShow_f")]
        extern public static void AVAppSetHowToPanelAutoShow (UInt16 panelName, UInt16 autoShow);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppAutoShowHowToPanel_f")]
        extern public static void AVAppAutoShowHowToPanel (IntPtr avdoc, UInt16 panelName);
        /// <summary>
        /// The visible-state delegate is kept by native code; store it in a field for the item's
        /// lifetime.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemSetComputeVisibleProc_f")]
        extern public static void AVMenuItemSetComputeVisibleProc (IntPtr menuItem, AVComputeVisibleProc proc, IntPtr data);
        [DllImport("CommonLookGA.api", EntryPoint = "AVMenuItemIsVisible_f")]
        extern public static UInt16 AVMenuItemIsVisible (IntPtr menuItem);
        /// <summary>
        /// Same lifetime rule for toolbar buttons and how-to panels.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVToolButtonSetComputeVisibleProc_f")]
        extern public static void AVToolButtonSetComputeVisibleProc (IntPtr button, AVComputeVisibleProc p, IntPtr data);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppSetHowToPanelComputeVisibleProc_f")]
        extern public static void AVAppSetHowToPanelComputeVisibleProc (UInt16 panelName, AVComputeVisibleProc p, IntPtr data);
        /// <summary>
        /// toolBarName is an ANSI copy, external a flag, and the position record goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterToolBarPosition_f")]
        extern public static void AVAppRegisterToolBarPosition ([MarshalAs(UnmanagedType.LPStr)][In] string toolBarName, UInt16 external, ref AVToolBarPositionRec position);
        /// <summary>
        /// undo and redo are both written through ref IntPtr and must be assigned first;
        /// desiredType is an ANSI copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetTopUndoAndRedo_f")]
        extern public static void AVDocGetTopUndoAndRedo (IntPtr doc, ref IntPtr undo, ref IntPtr redo, [MarshalAs(UnmanagedType.LPStr)][In] string desiredType);
        /// <summary>
        /// The addition delegate is kept for later menu builds; keep it referenced.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForContextMenuAddition_f")]
        extern public static void AVAppRegisterForContextMenuAddition (UInt16 menuName, AVContextMenuAdditionProc proc, IntPtr clientData);
        /// <summary>
        /// Both scales are written back through ref float.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVPageViewGetPageToDevScaling_f")]
        extern public static void AVPageViewGetPageToDevScaling (IntPtr pageView, ref float xScale, ref float yScale);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetActiveTool_f")]
        extern public static IntPtr AVDocGetActiveTool (IntPtr doc);
        /// <summary>
        /// Like AVAppSetActiveTool but scoped to a document handle; tool goes by ref as a managed
        /// struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocSetActiveTool_f")]
        extern public static void AVDocSetActiveTool (IntPtr doc, ref AVToolRec tool, UInt16 persistent);
        /// <summary>
        /// Registers a right-click delegate; the unregister below needs that instance's pointer
        /// from Marshal.GetFunctionPointerForDelegate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppRegisterForPageViewRightClicks_f")]
        extern public static void AVAppRegisterForPageViewRightClicks (AVPageViewClickProc clickProc, IntPtr data);
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewRightClicks_f")]
        extern public static void AVAppUnregisterForPageViewRightClicks (IntPtr clickProc);
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocIsSlow_f")]
        extern public static UInt16 AVDocIsSlow (IntPtr doc);
        /// <summary>
        /// frame and bounds both go by ref; the UInt16 result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVWindowGetDesktopBounds_f")]
        extern public static UInt16 AVWindowGetDesktopBounds (IntPtr win, ref AVRect frame, ref AVRect bounds);
        /// <summary>
        /// The enum return is read with its underlying width and is not range-checked.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVDocGetServerType_f")]
        extern public static eAVDocServerType AVDocGetServerType (IntPtr doc);
        /// <summary>
        /// Unregisters by both pointer and client data, so keep both values from registration.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "AVAppUnregisterForPageViewDrawingEx_f")]
        extern public static void AVAppUnregisterForPageViewDrawingEx (IntPtr proc, IntPtr clientData);
    }
}
