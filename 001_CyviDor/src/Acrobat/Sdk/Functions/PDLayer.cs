/*
 * Exposes a large set of native entry points to managed code as static extern methods of one
 * static class, with no managed logic between a caller and the export it reaches. Each method
 * binds to an export in the module named in its DllImport attribute, and nearly every EntryPoint
 * is the method name plus an "_f" suffix; one PDDocOpen overload is the exception and binds to
 * PDDocOpenNoAuth_f. Handles cross the boundary in two forms: IntPtr for pointer-sized objects
 * such as documents, pages, fonts, word finders and contexts, and OPAQUE_64_BITS passed and
 * returned by value for the rest. Records such as ASFixedRect go by ref, and callbacks go as
 * delegate parameters that the marshaler turns into function pointers. The class keeps no state
 * and checks no argument, so every pairing its names imply (Acquire with Release, Create or New
 * with Destroy or Free, Register with UnRegister, Suspend with Resume, Push with Pop) and every
 * buffer size is the caller's to keep.
 */
using System;
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Notifications;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Functions
{
    /// <summary>
    /// Being static with only extern members, the class is never instantiated and caches nothing:
    /// it remembers no handle, registration or acquired object. Default DllImport settings apply to
    /// every declaration: string parameters without their own MarshalAs go as ANSI, and
    /// SetLastError is not requested, so Marshal.GetLastWin32Error reports nothing set by these
    /// calls.
    /// </summary>
    public static class PDLayer
    {
        /// <summary>
        /// Returns a bare IntPtr the managed side cannot inspect. By name it pairs with
        /// PDPageReleasePDEContent below, which takes the same pdPage and self arguments, so a
        /// caller acquiring on one path releases in a finally block to keep the pair balanced when
        /// an exception unwinds the stack.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageAcquirePDEContent_f")]
        public static extern IntPtr PDPageAcquirePDEContent(IntPtr pdPage, IntPtr self);

        /// <summary>
        /// The int result comes back raw; nothing here turns a nonzero value into an exception, so
        /// a caller that wants to act on it must read it directly.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageReleasePDEContent_f")]
        public static extern int PDPageReleasePDEContent(IntPtr pdPage, IntPtr self);

        /// <summary>
        /// The ushort result is a plain 16-bit number, not marshaled as bool, so the caller
        /// compares it itself; the same holds for every ushort return in this class.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetPDEContent_f")]
        public static extern ushort PDPageSetPDEContent(IntPtr pdPage, IntPtr self);

        /// <summary>
        /// Takes the same page and self pointers as the acquire and release calls above and returns
        /// nothing, so whatever it reports travels only into the native side.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPagePDEContentWasChanged_f")]
        public static extern void PDPagePDEContentWasChanged(IntPtr pdPage, IntPtr self);

        /// <summary>
        /// The marshaler gives the native side a function pointer for proc that stays callable only
        /// while the delegate object is reachable from managed code. Because the registration
        /// outlives this call, the caller must hold the same delegate instance in a field until
        /// after PDPageUnRegisterForPDEContentChanged; if the garbage collector reclaims it first,
        /// a later notification would call into a thunk that no longer exists.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRegisterForPDEContentChanged_f")]
        public static extern void PDPageRegisterForPDEContentChanged(PagePDEContentDidChange proc, IntPtr self);

        /// <summary>
        /// Pass the very delegate instance that was registered: a newly created delegate for the
        /// same method marshals to a different function pointer from the one handed over at
        /// registration.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageUnRegisterForPDEContentChanged_f")]
        public static extern void PDPageUnRegisterForPDEContentChanged(PagePDEContentDidChange proc, IntPtr self);

        /// <summary>
        /// The same lifetime rule as the content-changed registration applies: the
        /// PagePDEContentNotCached delegate must stay reachable until the matching UnRegister call,
        /// and self travels beside it untouched by the marshaler.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRegisterForPDEContentNotCached_f")]
        public static extern void PDPageRegisterForPDEContentNotCached(PagePDEContentNotCached proc, IntPtr self);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageUnRegisterForPDEContentNotCached_f")]
        public static extern void PDPageUnRegisterForPDEContentNotCached(PagePDEContentNotCached proc, IntPtr self);

        /// <summary>
        /// flags goes by reference, so the caller passes a uint variable and reads it after the
        /// call; the ushort return is a separate result and is not the flags value. The setter
        /// below takes the uint by value instead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetPDEContentFlags_f")]
        public static extern ushort PDPageGetPDEContentFlags(IntPtr pdPage, ref uint flags);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetPDEContentFlags_f")]
        public static extern ushort PDPageSetPDEContentFlags(IntPtr pdPage, uint flags);

        /// <summary>
        /// Both numFilters and filters are ref, so the native side can write a count and a pointer
        /// back into the caller's variables. The pointer refers to native memory, so reading what
        /// it points to takes Marshal methods or unsafe code rather than a managed array.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetPDEContentFilters_f")]
        public static extern ushort PDPageGetPDEContentFilters(IntPtr pdPage, ref int numFilters, ref IntPtr filters);

        /// <summary>
        /// Unlike the getter, numFilters goes by value and filters is a ref ushort. To pass several
        /// values the caller passes ref to the first element of a ushort[], which pins the array
        /// for the call; numFilters must not exceed the elements from that index onward, for
        /// example at most 3 for ref arr[0] of a three-element array.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetPDEContentFilters_f")]
        public static extern ushort PDPageSetPDEContentFilters(IntPtr pdPage, int numFilters, ref ushort filters);

        /// <summary>
        /// Nothing on the managed side records that a suspension is in effect, so matching each
        /// PDPageSuspendPDEContentChanged with a PDPageResumePDEContentChanged on the same page,
        /// including on exception paths, is left to the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSuspendPDEContentChanged_f")]
        public static extern void PDPageSuspendPDEContentChanged(IntPtr pdPage);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageResumePDEContentChanged_f")]
        public static extern void PDPageResumePDEContentChanged(IntPtr pdPage);

        /// <summary>
        /// self is passed as an IntPtr beside the page, in the same way as the acquire, release and
        /// set calls above.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetPDEContentCanRaise_f")]
        public static extern void PDPageSetPDEContentCanRaise(IntPtr pdPage, IntPtr self);

        /// <summary>
        /// Returns an OPAQUE_64_BITS struct by value, which managed code can copy like any struct.
        /// By name it pairs with PDActionDestroy, and nothing here tracks whether a given value has
        /// already been passed there.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionNew_f")]
        public static extern OPAQUE_64_BITS PDActionNew(IntPtr doc, ushort type);

        /// <summary>
        /// Mixes both handle forms in one call: doc and destDoc are IntPtr, while dest is an
        /// OPAQUE_64_BITS passed by value, so the marshaler copies its bits onto the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionNewFromDest_f")]
        public static extern OPAQUE_64_BITS PDActionNewFromDest(IntPtr doc, OPAQUE_64_BITS dest, IntPtr destDoc);

        /// <summary>
        /// type is a ushort and fileSpec an OPAQUE_64_BITS by value; the result has the same struct
        /// type as every other action value in this class, so it can be passed to PDActionIsValid,
        /// PDActionGetSubtype and the rest.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionNewFromFileSpec_f")]
        public static extern OPAQUE_64_BITS PDActionNewFromFileSpec(IntPtr containingDoc, ushort type, OPAQUE_64_BITS fileSpec);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionDestroy_f")]
        public static extern void PDActionDestroy(OPAQUE_64_BITS action);

        /// <summary>
        /// Validity is asked of the native side; the managed struct carries no flag of its own, so
        /// an OPAQUE_64_BITS value looks the same before and after the item behind it stops being
        /// valid.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionIsValid_f")]
        public static extern ushort PDActionIsValid(OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionGetSubtype_f")]
        public static extern ushort PDActionGetSubtype(OPAQUE_64_BITS action);

        /// <summary>
        /// Equality of two action values is decided by the native export, not by comparing the
        /// managed structs; the ushort result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionEqual_f")]
        public static extern ushort PDActionEqual(OPAQUE_64_BITS action, OPAQUE_64_BITS action2);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionGetDest_f")]
        public static extern OPAQUE_64_BITS PDActionGetDest(OPAQUE_64_BITS action);

        /// <summary>
        /// PDActionGetCosObj and PDActionFromCosObj take and return the same OPAQUE_64_BITS type,
        /// so the result of one can be passed straight to the other. The same Get/From pair repeats
        /// below for annotations, bookmarks, threads, beads, view destinations, transitions, name
        /// trees, number trees and page labels.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDActionGetCosObj(OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDActionFromCosObj(OPAQUE_64_BITS obj);

        /// <summary>
        /// Returns a file-spec value in OPAQUE_64_BITS form, which the PDFileSpec functions further
        /// down accept directly.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionGetFileSpec_f")]
        public static extern OPAQUE_64_BITS PDActionGetFileSpec(OPAQUE_64_BITS action);

        /// <summary>
        /// By name this and PDAnnotNotifyDidChange bracket a change to one annotation: WillChange
        /// goes first with the annot and a ushort key, DidChange afterwards with the same annot and
        /// key plus an int err carrying the outcome of the change.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotNotifyWillChange_f")]
        public static extern void PDAnnotNotifyWillChange(OPAQUE_64_BITS annot, ushort key);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotNotifyDidChange_f")]
        public static extern void PDAnnotNotifyDidChange(OPAQUE_64_BITS annot, ushort key, int err);

        /// <summary>
        /// initialLocation is a ref ASFixedRect, so the marshaler passes a pointer to the struct
        /// and, by ref semantics, any native write to it comes back to the caller's variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageCreateAnnot_f")]
        public static extern OPAQUE_64_BITS PDPageCreateAnnot(IntPtr aPage, ushort subType, ref ASFixedRect initialLocation);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotIsValid_f")]
        public static extern ushort PDAnnotIsValid(OPAQUE_64_BITS anAnnot);

        /// <summary>
        /// The subtype comes back as a ushort, the same type PDPageCreateAnnot and
        /// PDPageAddNewAnnot take as subType.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetSubtype_f")]
        public static extern ushort PDAnnotGetSubtype(OPAQUE_64_BITS anAnnot);

        /// <summary>
        /// The caller passes an ASFixedRect variable and reads its fields after the call; the
        /// setter below also takes its rect by ref rather than by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetRect_f")]
        public static extern void PDAnnotGetRect(OPAQUE_64_BITS anAnnot, ref ASFixedRect boxP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetRect_f")]
        public static extern void PDAnnotSetRect(OPAQUE_64_BITS anAnnot, ref ASFixedRect newBox);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotEqual_f")]
        public static extern ushort PDAnnotEqual(OPAQUE_64_BITS anAnnot, OPAQUE_64_BITS annot2);

        /// <summary>
        /// The color record is filled through the reference while the ushort result comes back
        /// separately, so the caller checks both.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetColor_f")]
        public static extern ushort PDAnnotGetColor(OPAQUE_64_BITS anAnnot, ref PDColorValueRec color);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetColor_f")]
        public static extern void PDAnnotSetColor(OPAQUE_64_BITS anAnnot, ref PDColorValueRec color);

        /// <summary>
        /// buffer must point to at least bufSize bytes of unmanaged memory the caller owns, for
        /// example from Marshal.AllocHGlobal(bufSize), freed afterwards with Marshal.FreeHGlobal;
        /// the int result is returned raw. PDTextAnnotGetContents, PDBookmarkGetTitle,
        /// PDFontGetName and the other buffer getters in this class take the same shape.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetTitle_f")]
        public static extern int PDAnnotGetTitle(OPAQUE_64_BITS anAnnot, IntPtr buffer, int bufSize);

        /// <summary>
        /// Two overloads share PDAnnotSetTitle_f. This one copies str into a temporary
        /// null-terminated ANSI buffer for the call only, and [In] means nothing is copied back.
        /// nBytes is separate from str, so it counts ANSI bytes rather than .NET chars: "Note" is 4
        /// bytes, while a character outside the process code page may convert to a substitute or to
        /// more than one byte.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetTitle_f")]
        public static extern void PDAnnotSetTitle(OPAQUE_64_BITS anAnnot, [In] [MarshalAs(UnmanagedType.LPStr)] string str, int nBytes);

        /// <summary>
        /// This overload passes caller-prepared bytes unchanged, so it can carry text in an
        /// encoding other than the process ANSI code page, with nBytes giving the exact byte count
        /// at buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetTitle_f")]
        public static extern void PDAnnotSetTitle(OPAQUE_64_BITS anAnnot, IntPtr buffer, int nBytes);

        /// <summary>
        /// ASTimeRec is filled through the reference and the ushort result is separate;
        /// PDAnnotSetDate below also takes its record by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetDate_f")]
        public static extern ushort PDAnnotGetDate(OPAQUE_64_BITS anAnnot, ref ASTimeRec date);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetDate_f")]
        public static extern void PDAnnotSetDate(OPAQUE_64_BITS anAnnot, ref ASTimeRec date);

        /// <summary>
        /// The annotation's object value round-trips with PDAnnotFromCosObj, both typed
        /// OPAQUE_64_BITS.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDAnnotGetCosObj(OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDAnnotFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextAnnotGetContents_f")]
        public static extern int PDTextAnnotGetContents(OPAQUE_64_BITS aTextAnnot, IntPtr buffer, int bufSize);

        /// <summary>
        /// Same ANSI rule as the title setter: str becomes a temporary null-terminated copy, and
        /// nBytes must be its ANSI byte count, not str.Length when the two differ.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextAnnotSetContents_f")]
        public static extern void PDTextAnnotSetContents(OPAQUE_64_BITS aTextAnnot, [In] [MarshalAs(UnmanagedType.LPStr)] string str, int nBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextAnnotIsOpen_f")]
        public static extern ushort PDTextAnnotIsOpen(OPAQUE_64_BITS aTextAnnot);

        /// <summary>
        /// isOpen is a ushort rather than bool, so the caller passes a number and no bool
        /// marshaling takes place; PDBookmarkSetOpen below works the same way.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextAnnotSetOpen_f")]
        public static extern void PDTextAnnotSetOpen(OPAQUE_64_BITS aTextAnnot, ushort isOpen);

        /// <summary>
        /// The border record goes by reference for both get and set, so a caller can read it,
        /// change fields on the same variable and pass that variable back to PDLinkAnnotSetBorder.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDLinkAnnotGetBorder_f")]
        public static extern void PDLinkAnnotGetBorder(OPAQUE_64_BITS aLinkAnnot, ref PDLinkAnnotBorder border);

        [DllImport("CommonLookGA.api", EntryPoint = "PDLinkAnnotSetBorder_f")]
        public static extern void PDLinkAnnotSetBorder(OPAQUE_64_BITS aLinkAnnot, ref PDLinkAnnotBorder border);

        /// <summary>
        /// The action travels by value as OPAQUE_64_BITS; PDLinkAnnotGetAction returns the same
        /// type, and PDLinkAnnotRemoveAction further down takes only the annotation.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDLinkAnnotSetAction_f")]
        public static extern void PDLinkAnnotSetAction(OPAQUE_64_BITS aLinkAnnot, OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDLinkAnnotGetAction_f")]
        public static extern OPAQUE_64_BITS PDLinkAnnotGetAction(OPAQUE_64_BITS aLinkAnnot);

        /// <summary>
        /// Annotation flags are a uint here, while the bookmark flag functions further down use
        /// int, so a mask built for one kind needs a cast before use with the other.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetFlags_f")]
        public static extern uint PDAnnotGetFlags(OPAQUE_64_BITS anAnnot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetFlags_f")]
        public static extern void PDAnnotSetFlags(OPAQUE_64_BITS anAnnot, uint flags);

        /// <summary>
        /// initialText is an IntPtr, not a string, so the caller marshals the text itself, for
        /// example with Marshal.StringToHGlobalAnsi, and frees that memory after the call; only a
        /// pointer crosses and the signature carries no length.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddNewSibling_f")]
        public static extern OPAQUE_64_BITS PDBookmarkAddNewSibling(OPAQUE_64_BITS aBookmark, IntPtr initialText);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddNewChild_f")]
        public static extern OPAQUE_64_BITS PDBookmarkAddNewChild(OPAQUE_64_BITS aBookmark, IntPtr initialText);

        /// <summary>
        /// Takes two bookmark values and a raw title pointer; as with the new-bookmark calls, the
        /// caller prepares and frees the memory behind sourceTitle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddSubtree_f")]
        public static extern void PDBookmarkAddSubtree(OPAQUE_64_BITS aBookmark, OPAQUE_64_BITS source, IntPtr sourceTitle);

        /// <summary>
        /// Ends the life of a bookmark value by name; the OPAQUE_64_BITS copies the caller still
        /// holds are not cleared by this call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkDestroy_f")]
        public static extern void PDBookmarkDestroy(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// aname points to nameLen bytes the caller prepares, so for an ANSI-encoded "Intro"
        /// nameLen is 5; maxdepth is an int passed straight through.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetByTitle_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetByTitle(OPAQUE_64_BITS aBookmark, IntPtr aname, int nameLen, int maxdepth);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetCount_f")]
        public static extern int PDBookmarkGetCount(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// PDBookmarkAddPrev, AddNext and AddChild each take two bookmark values, the one being
        /// linked to first and the one being placed second, except AddChild, which lists the parent
        /// first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddPrev_f")]
        public static extern void PDBookmarkAddPrev(OPAQUE_64_BITS aBookmark, OPAQUE_64_BITS newPrev);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddNext_f")]
        public static extern void PDBookmarkAddNext(OPAQUE_64_BITS aBookmark, OPAQUE_64_BITS newNext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkAddChild_f")]
        public static extern void PDBookmarkAddChild(OPAQUE_64_BITS parent, OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// Takes only the bookmark, so neighbours and parent are not named in the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkUnlink_f")]
        public static extern void PDBookmarkUnlink(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkIsValid_f")]
        public static extern ushort PDBookmarkIsValid(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// The navigation getters below all return OPAQUE_64_BITS, so a tree walk feeds each result
        /// back into PDBookmarkGetFirstChild, PDBookmarkGetNext and the like; PDBookmarkIsValid is
        /// the call here that tests a returned value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetParent_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetParent(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetFirstChild_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetFirstChild(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetLastChild_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetLastChild(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetNext_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetNext(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetPrev_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetPrev(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetIndent_f")]
        public static extern int PDBookmarkGetIndent(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// Same caller-allocated buffer pattern as PDAnnotGetTitle, with bufSize in bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetTitle_f")]
        public static extern int PDBookmarkGetTitle(OPAQUE_64_BITS aBookmark, IntPtr buffer, int bufSize);

        /// <summary>
        /// Two overloads share PDBookmarkSetTitle_f: this string form makes a temporary ANSI copy
        /// and needs nBytes as its byte length; the IntPtr form that follows passes bytes already
        /// laid out by the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetTitle_f")]
        public static extern void PDBookmarkSetTitle(OPAQUE_64_BITS aBookmark, [In] [MarshalAs(UnmanagedType.LPStr)] string str, int nBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetTitle_f")]
        public static extern void PDBookmarkSetTitle(OPAQUE_64_BITS aBookmark, IntPtr buffer, int nBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkHasChildren_f")]
        public static extern ushort PDBookmarkHasChildren(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkIsOpen_f")]
        public static extern ushort PDBookmarkIsOpen(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// By name pairs with PDBookmarkIsOpen above; the value is a raw ushort in both directions.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetOpen_f")]
        public static extern void PDBookmarkSetOpen(OPAQUE_64_BITS aBookmark, ushort isOpen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetAction_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetAction(OPAQUE_64_BITS aBookmark);

        /// <summary>
        /// The action goes by value; PDBookmarkRemoveAction further down takes only the bookmark.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetAction_f")]
        public static extern void PDBookmarkSetAction(OPAQUE_64_BITS aBookmark, OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkEqual_f")]
        public static extern ushort PDBookmarkEqual(OPAQUE_64_BITS aBookmark, OPAQUE_64_BITS bookmark2);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDBookmarkGetCosObj(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDBookmarkFromCosObj(OPAQUE_64_BITS obj);

        /// <summary>
        /// The marshaler keeps a delegate argument alive for the duration of the call, so a
        /// temporary PDDocEnumDocsProc is enough here, unlike the registration calls. clientData
        /// passes through untouched; a GCHandle turned into an IntPtr with GCHandle.ToIntPtr is one
        /// way to reach a managed object from inside the callback.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDEnumDocs_f")]
        public static extern void PDEnumDocs(PDDocEnumProc proc, IntPtr clientData);

        /// <summary>
        /// fileName is a raw pointer to a path object built elsewhere, and fileSys goes by
        /// reference, which rules out passing null: a caller must supply a real ASFileSysRec
        /// variable. doRepair is a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpen_f")]
        public static extern IntPtr PDDocOpen(IntPtr fileName, ref ASFileSysRec fileSys, PDAuthProc authProc, ushort doRepair);

        /// <summary>
        /// Shares the managed name PDDocOpen but binds to the PDDocOpenNoAuth_f export. C# overload
        /// resolution picks it by its two-argument shape (IntPtr, ushort), so leaving out fileSys
        /// and authProc changes which native function runs, not merely which defaults apply.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpenNoAuth_f")]
        public static extern IntPtr PDDocOpen(IntPtr fileName, ushort doRepair);

        /// <summary>
        /// Returns the open action as OPAQUE_64_BITS; PDDocSetOpenAction takes the same type and
        /// PDDocRemoveOpenAction further down takes only the document.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetOpenAction_f")]
        public static extern OPAQUE_64_BITS PDDocGetOpenAction(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetOpenAction_f")]
        public static extern void PDDocSetOpenAction(IntPtr doc, OPAQUE_64_BITS action);

        /// <summary>
        /// Takes no arguments and returns a document pointer that is a peer of those from
        /// PDDocOpen, accepted by every function here that takes an IntPtr doc.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreate_f")]
        public static extern IntPtr PDDocCreate();

        /// <summary>
        /// fileSys and progMon are both ref, so this signature cannot pass a null record;
        /// PDDocSaveEx below takes the same slots as IntPtr, where IntPtr.Zero can be passed.
        /// saveFlags is a signed short, so a flag mask above short.MaxValue (32767) needs an
        /// unchecked cast.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSave_f")]
        public static extern void PDDocSave(IntPtr doc, short saveFlags, IntPtr newPath, ref ASFileSysRec fileSys, ref ASProgressMonitorRec progMon, IntPtr progMonClientData);

        /// <summary>
        /// Same argument order as PDDocSave, but every record is an IntPtr and the result is a
        /// ushort, so the caller allocates and frees any records it does pass.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSaveEx_f")]
        public static extern ushort PDDocSaveEx(IntPtr doc, short saveFlags, IntPtr newPath, IntPtr fileSys, IntPtr progMon, IntPtr progMonClientData);

        /// <summary>
        /// Ends the caller's use of the document pointer by name; the IntPtr the caller holds is
        /// not cleared and still looks the same afterwards.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocClose_f")]
        public static extern void PDDocClose(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEmbedFonts_f")]
        public static extern void PDDocEmbedFonts(IntPtr doc, uint flags, IntPtr statusMon);

        /// <summary>
        /// Acquire and Release take the same doc pointer and return nothing; nothing managed counts
        /// them, so balancing the two calls is the caller's job.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocAcquire_f")]
        public static extern void PDDocAcquire(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRelease_f")]
        public static extern void PDDocRelease(IntPtr doc);

        /// <summary>
        /// Flags come back as an int; PDDocSetFlags and, further down, PDDocClearFlags take the
        /// same int mask.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetFlags_f")]
        public static extern int PDDocGetFlags(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetFlags_f")]
        public static extern void PDDocSetFlags(IntPtr doc, int flags);

        /// <summary>
        /// The page mode is a signed short in both directions, matching PDDocSetPageMode.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetPageMode_f")]
        public static extern short PDDocGetPageMode(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetPageMode_f")]
        public static extern void PDDocSetPageMode(IntPtr doc, short mode);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetCosDoc_f")]
        public static extern IntPtr PDDocGetCosDoc(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetFile_f")]
        public static extern IntPtr PDDocGetFile(IntPtr doc);

        /// <summary>
        /// nElemNum selects which element to read and the bytes land in a caller-allocated buffer
        /// of bufferSize bytes; the int result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetID_f")]
        public static extern int PDDocGetID(IntPtr doc, int nElemNum, IntPtr buffer, int bufferSize);

        /// <summary>
        /// Both version parts are written through short references, so the caller passes two short
        /// variables and reads them afterwards.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetVersion_f")]
        public static extern void PDDocGetVersion(IntPtr doc, ref short majorP, ref short minorP);

        /// <summary>
        /// Returns the root of the bookmark tree in OPAQUE_64_BITS form, the starting point for the
        /// bookmark navigation functions above.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetBookmarkRoot_f")]
        public static extern OPAQUE_64_BITS PDDocGetBookmarkRoot(IntPtr pdDoc);

        /// <summary>
        /// The page count comes back as an int; PDDocAcquirePage, PDDocCreatePage, PDDocDeletePages
        /// and the other page-numbered calls take int page numbers whose valid range is checked
        /// only on the native side.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNumPages_f")]
        public static extern int PDDocGetNumPages(IntPtr doc);

        /// <summary>
        /// pageNum is passed straight through. The returned page pointer pairs by name with
        /// PDPageRelease, and nothing here releases it if the caller drops the IntPtr.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocAcquirePage_f")]
        public static extern IntPtr PDDocAcquirePage(IntPtr doc, int pageNum);

        /// <summary>
        /// mediaBox is passed by value, so the native side receives a copy and later changes to the
        /// caller's ASFixedRect do not reach it; afterPageNum is a plain int.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreatePage_f")]
        public static extern IntPtr PDDocCreatePage(IntPtr doc, int afterPageNum, ASFixedRect mediaBox);

        /// <summary>
        /// Two overloads reach PDDocDeletePages_f: this one takes the progress record by ref, the
        /// next takes it as IntPtr so IntPtr.Zero can be passed, since a ref argument can never be
        /// null.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocDeletePages_f")]
        public static extern void PDDocDeletePages(IntPtr doc, int firstPage, int lastPage, ref ASProgressMonitorRec progMon, IntPtr progMonClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocDeletePages_f")]
        public static extern void PDDocDeletePages(IntPtr doc, int firstPage, int lastPage, IntPtr progMon, IntPtr progMonClientData);

        /// <summary>
        /// Both arguments are page numbers as ints, the destination first and the page to move
        /// second.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocMovePage_f")]
        public static extern void PDDocMovePage(IntPtr doc, int moveToAfterThisPage, int pageToMove);

        /// <summary>
        /// cancelProc may be passed as null, which marshals as a null function pointer, but
        /// progMon, being ref, cannot be null. A non-null cancelProc is kept alive by the marshaler
        /// for this call; doc2, startPage and numPages describe the pages taken from the second
        /// document.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocInsertPages_f")]
        public static extern void PDDocInsertPages(IntPtr doc, int mergeAfterThisPage, IntPtr doc2, int startPage, int numPages, ushort insertFlags, ref ASProgressMonitorRec progMon, IntPtr progMonClientData, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        /// <summary>
        /// Same shape as PDDocInsertPages, with the same ref progress record and the same nullable
        /// cancel delegate; mergeTextAnnots is a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocReplacePages_f")]
        public static extern void PDDocReplacePages(IntPtr doc, int startPage, IntPtr doc2, int startPageDoc2, int numPages, ushort mergeTextAnnots, ref ASProgressMonitorRec progMon, IntPtr progMonClientData, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        /// <summary>
        /// Threads are reached by int index: PDDocGetThread and PDDocRemoveThread take one,
        /// PDDocGetThreadIndex maps a thread value back to one, and PDDocAddThread inserts after a
        /// given index.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNumThreads_f")]
        public static extern int PDDocGetNumThreads(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetThread_f")]
        public static extern OPAQUE_64_BITS PDDocGetThread(IntPtr doc, int index);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetThreadIndex_f")]
        public static extern int PDDocGetThreadIndex(IntPtr doc, OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocAddThread_f")]
        public static extern void PDDocAddThread(IntPtr doc, int addAfterIndex, OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRemoveThread_f")]
        public static extern void PDDocRemoveThread(IntPtr doc, int index);

        /// <summary>
        /// PDDocEnumFonts and PDDocEnumFontsFunction have identical signatures but bind to
        /// different exports; both take the progress record by ref, so neither can pass a null one.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumFonts_f")]
        public static extern void PDDocEnumFonts(IntPtr doc, int firstPage, int lastPage, PDFontEnumProc eproc, IntPtr clientData, ref ASProgressMonitorRec progMon, IntPtr progMonClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumFontsFunction_f")]
        public static extern void PDDocEnumFontsFunction(IntPtr doc, int firstPage, int lastPage, PDFontEnumProc eproc, IntPtr clientData, ref ASProgressMonitorRec progMon, IntPtr progMonClientData);

        /// <summary>
        /// A shorter enumeration with no page range and no progress record; the delegate is kept
        /// alive for the call by the marshaler.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumLoadedFonts_f")]
        public static extern void PDDocEnumLoadedFonts(IntPtr doc, PDFontEnumProc proc, IntPtr clientData);

        /// <summary>
        /// Thirteen arguments in three groups: page range and thumbnail server record, colour
        /// parameters with lookupTable as a raw pointer, then progress and cancel. server and
        /// progMon are ref and cannot be null, while cancelProc may be null.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateThumbs_f")]
        public static extern void PDDocCreateThumbs(IntPtr doc, int firstPage, int lastPage, ref PDThumbCreationServerRec server, IntPtr serverClientData, ushort colorSpace, int bitsPerComponent, int hiVal, IntPtr lookupTable, ref ASProgressMonitorRec progMon, IntPtr progMonClientData, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocDeleteThumbs_f")]
        public static extern void PDDocDeleteThumbs(IntPtr doc, int firstPage, int lastPage, ref ASProgressMonitorRec progMon, IntPtr progMonClientData);

        /// <summary>
        /// WXEVersion is a short passed straight through; the returned word-finder pointer is a
        /// peer of those from PDDocCreateWordFinder and is accepted by every PDWordFinder function
        /// here.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetWordFinder_f")]
        public static extern IntPtr PDDocGetWordFinder(IntPtr docP, short WXEVersion);

        /// <summary>
        /// outEncInfo, outEncVec and ligatureTbl are all ref, so the native side can read and write
        /// the caller's three variables; PDWordFinderDestroy further down takes the pointer this
        /// returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateWordFinder_f")]
        public static extern IntPtr PDDocCreateWordFinder(IntPtr doc, ref ushort outEncInfo, ref IntPtr outEncVec, ref IntPtr ligatureTbl, short algVersion, ushort rdFlags, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderGetNthWord_f")]
        public static extern IntPtr PDWordFinderGetNthWord(IntPtr wObj, int nTh);

        /// <summary>
        /// infoArray is a ref ushort, so an array is passed by ref to its first element; nMaxLen is
        /// a ushort, so at most 65535 can be stated.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordSplitString_f")]
        public static extern ushort PDWordSplitString(ref ushort infoArray, IntPtr cNewWord, IntPtr cOldWord, ushort nMaxLen);

        /// <summary>
        /// Returns a text-selection pointer that by name pairs with PDTextSelectDestroy further
        /// down; boundingRect goes by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateTextSelect_f")]
        public static extern IntPtr PDDocCreateTextSelect(IntPtr doc, int pageNum, ref ASFixedRect boundingRect);

        /// <summary>
        /// infoKey is marshaled as a temporary ANSI string while the value travels through a
        /// caller-allocated buffer of bufSize bytes; PDDocSetInfo takes the value as a raw pointer
        /// plus nBytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetInfo_f")]
        public static extern int PDDocGetInfo(IntPtr doc, [In] [MarshalAs(UnmanagedType.LPStr)] string infoKey, IntPtr buffer, int bufSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetInfo_f")]
        public static extern void PDDocSetInfo(IntPtr doc, [In] [MarshalAs(UnmanagedType.LPStr)] string infoKey, IntPtr buffer, int nBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetSecurityData_f")]
        public static extern IntPtr PDDocGetSecurityData(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNewSecurityData_f")]
        public static extern IntPtr PDDocGetNewSecurityData(IntPtr doc);

        /// <summary>
        /// permsWanted and the result are both uint masks; authData is a raw pointer the caller
        /// prepares.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocAuthorize_f")]
        public static extern uint PDDocAuthorize(IntPtr pdDoc, uint permsWanted, IntPtr authData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocNewSecurityData_f")]
        public static extern IntPtr PDDocNewSecurityData(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewSecurityData_f")]
        public static extern void PDDocSetNewSecurityData(IntPtr pdDoc, IntPtr secData);

        /// <summary>
        /// The crypt handler is named by a ushort in both PDDocSetNewCryptHandler and
        /// PDDocGetNewCryptHandler.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewCryptHandler_f")]
        public static extern void PDDocSetNewCryptHandler(IntPtr pdDoc, ushort newCryptHandler);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNewCryptHandler_f")]
        public static extern ushort PDDocGetNewCryptHandler(IntPtr doc);

        /// <summary>
        /// secInfo is written through the reference, so the caller passes a uint variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNewSecurityInfo_f")]
        public static extern void PDDocGetNewSecurityInfo(IntPtr pdDoc, ref uint secInfo);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetPermissions_f")]
        public static extern uint PDDocGetPermissions(IntPtr doc);

        /// <summary>
        /// The handler record goes by reference, while pdfName and userName become temporary ANSI
        /// copies freed when the call returns. Any delegates held inside PDCryptHandlerRec must be
        /// kept reachable by the caller for as long as the handler can be called, since the
        /// marshaler's keep-alive covers only this call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterCryptHandler_f")]
        public static extern void PDRegisterCryptHandler(ref PDCryptHandlerRec handler, [In] [MarshalAs(UnmanagedType.LPStr)] string pdfName, [In] [MarshalAs(UnmanagedType.LPStr)] string userName);

        /// <summary>
        /// _in and _out carry leading underscores because in and out are C# keywords. Both are raw
        /// pointers, and the caller allocates at least numBytes at each.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDXlateToPDFDocEnc_f")]
        public static extern void PDXlateToPDFDocEnc(IntPtr _in, IntPtr _out, int numBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDXlateToHost_f")]
        public static extern void PDXlateToHost(IntPtr _in, IntPtr _out, int numBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetName_f")]
        public static extern int PDFontGetName(IntPtr font, IntPtr buffer, int bufSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetSubtype_f")]
        public static extern ushort PDFontGetSubtype(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetCharSet_f")]
        public static extern short PDFontGetCharSet(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetEncodingIndex_f")]
        public static extern int PDFontGetEncodingIndex(IntPtr font);

        /// <summary>
        /// Returns a raw pointer; the release call below takes a ref IntPtr, so the caller passes
        /// the variable holding the acquired pointer and the native side may also write to that
        /// variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontAcquireEncodingArray_f")]
        public static extern IntPtr PDFontAcquireEncodingArray(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontEncodingArrayRelease_f")]
        public static extern void PDFontEncodingArrayRelease(ref IntPtr array);

        /// <summary>
        /// sizeMetrics tells the native side how many bytes the record occupies;
        /// Marshal.SizeOf&lt;PDFontMetrics&gt;() gives the unmanaged size of the managed layout
        /// this signature passes. PDFontSetMetrics below uses the same pairing, as do the state,
        /// attribute and info getters that take a length beside a ref record.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetMetrics_f")]
        public static extern void PDFontGetMetrics(IntPtr font, ref PDFontMetrics metricsP, uint sizeMetrics);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetBBox_f")]
        public static extern void PDFontGetBBox(IntPtr font, ref ASFixedRect bboxP);

        /// <summary>
        /// widths is a ref short, so a short[] is passed by ref to its first element; the signature
        /// passes no count, so the caller sizes the array to what the native side writes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetWidths_f")]
        public static extern void PDFontGetWidths(IntPtr font, ref short widths);

        [DllImport("CommonLookGA.api", EntryPoint = "PDGetPDFDocEncoding_f")]
        public static extern IntPtr PDGetPDFDocEncoding();

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontIsEmbedded_f")]
        public static extern ushort PDFontIsEmbedded(IntPtr font);

        /// <summary>
        /// Both inP and outP are ref short, so two separate short arrays are passed by ref to their
        /// first elements.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontXlateWidths_f")]
        public static extern void PDFontXlateWidths(IntPtr font, ref short inP, ref short outP);

        /// <summary>
        /// inP and outP are raw pointers sized by len; the ushort result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontXlateString_f")]
        public static extern ushort PDFontXlateString(IntPtr font, IntPtr inP, IntPtr outP, int len);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontAcquireXlateTable_f")]
        public static extern IntPtr PDFontAcquireXlateTable(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontXlateTableRelease_f")]
        public static extern void PDFontXlateTableRelease(ref short table);

        /// <summary>
        /// The matrix is written through the reference; the other matrix getters here, such as
        /// PDPageGetDefaultMatrix and PDFormGetMatrix, follow the same pattern.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetFontMatrix_f")]
        public static extern void PDFontGetFontMatrix(IntPtr fontP, ref ASFixedMatrix matrixP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontSetMetrics_f")]
        public static extern void PDFontSetMetrics(IntPtr font, ref PDFontMetrics metricsP, uint sizeMetrics);

        /// <summary>
        /// Returns the font's object value as OPAQUE_64_BITS; PDFontFromCosObj further down goes
        /// the other way and returns an IntPtr font.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDFontGetCosObj(IntPtr font);

        /// <summary>
        /// Takes only the page; PDPageNotifyContentsDidChangeEx further down adds a ushort
        /// invalidateViews argument to the same kind of call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageNotifyContentsDidChange_f")]
        public static extern void PDPageNotifyContentsDidChange(IntPtr page);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetNumber_f")]
        public static extern int PDPageGetNumber(IntPtr page);

        /// <summary>
        /// Releases a page pointer obtained from an Acquire call such as PDDocAcquirePage or
        /// PDBeadAcquirePage; the caller's IntPtr is not cleared.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRelease_f")]
        public static extern void PDPageRelease(IntPtr page);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetDoc_f")]
        public static extern IntPtr PDPageGetDoc(IntPtr page);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDPageGetCosObj(IntPtr page);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageNumFromCosObj_f")]
        public static extern int PDPageNumFromCosObj(OPAQUE_64_BITS pageObj);

        /// <summary>
        /// The rotation is a signed short in both PDPageGetRotate and PDPageSetRotate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetRotate_f")]
        public static extern short PDPageGetRotate(IntPtr page);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetRotate_f")]
        public static extern void PDPageSetRotate(IntPtr page, short angle);

        /// <summary>
        /// The getter fills a ref ASFixedRect while PDPageSetMediaBox takes the struct by value, so
        /// the setter receives a copy; the crop-box pair below follows the same split.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetMediaBox_f")]
        public static extern void PDPageGetMediaBox(IntPtr page, ref ASFixedRect mediaBoxP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetMediaBox_f")]
        public static extern void PDPageSetMediaBox(IntPtr page, ASFixedRect mediaBox);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetCropBox_f")]
        public static extern void PDPageGetCropBox(IntPtr page, ref ASFixedRect cropBoxP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetCropBox_f")]
        public static extern void PDPageSetCropBox(IntPtr page, ASFixedRect cropBox);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetBBox_f")]
        public static extern void PDPageGetBBox(IntPtr page, ref ASFixedRect bboxP);

        /// <summary>
        /// Both matrix getters write through a ref ASFixedMatrix; a caller can pass the same
        /// variable to each in turn if it reads the first result before the second call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetDefaultMatrix_f")]
        public static extern void PDPageGetDefaultMatrix(IntPtr pdPage, ref ASFixedMatrix defaultMatrix);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetFlippedMatrix_f")]
        public static extern void PDPageGetFlippedMatrix(IntPtr pdPage, ref ASFixedMatrix flipped);

        /// <summary>
        /// Three overloads bind to PDPageDrawContentsToWindow_f. This one takes a real ASCancelProc
        /// delegate and a ref updateRect; the second swaps the cancel proc for an IntPtr so
        /// IntPtr.Zero can be passed; the third also turns updateRect into an IntPtr, the only form
        /// in which no rectangle at all can be passed.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToWindow_f")]
        public static extern void PDPageDrawContentsToWindow(IntPtr page, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, ref ASFixedRect updateRect, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToWindow_f")]
        public static extern void PDPageDrawContentsToWindow(IntPtr page, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, ref ASFixedRect updateRect, IntPtr cancelProc, IntPtr cancelProcClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToWindow_f")]
        public static extern void PDPageDrawContentsToWindow(IntPtr page, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, IntPtr updateRect, IntPtr cancelProc, IntPtr cancelProcClientData);

        /// <summary>
        /// Annotation positions are plain ints: PDPageGetAnnot and PDPageRemoveAnnot take one,
        /// PDPageGetAnnotIndex returns one, and the add calls insert after one. An index read
        /// before an add or remove should be read again with PDPageGetAnnotIndex rather than
        /// reused.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetAnnot_f")]
        public static extern OPAQUE_64_BITS PDPageGetAnnot(IntPtr aPage, int annotIndex);

        /// <summary>
        /// Combines creation and insertion in one call, with subType as a ushort and initialRect by
        /// ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageAddNewAnnot_f")]
        public static extern OPAQUE_64_BITS PDPageAddNewAnnot(IntPtr aPage, int addAfter, ushort subType, ref ASFixedRect initialRect);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageAddAnnot_f")]
        public static extern void PDPageAddAnnot(IntPtr aPage, int addAfter, OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRemoveAnnot_f")]
        public static extern void PDPageRemoveAnnot(IntPtr aPage, int annotIndex);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetAnnotIndex_f")]
        public static extern int PDPageGetAnnotIndex(IntPtr aPage, OPAQUE_64_BITS anAnnot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetNumAnnots_f")]
        public static extern int PDPageGetNumAnnots(IntPtr aPage);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetCosResources_f")]
        public static extern OPAQUE_64_BITS PDPageGetCosResources(IntPtr page);

        /// <summary>
        /// resType and resName are raw pointers the caller prepares; resObj travels by value as
        /// OPAQUE_64_BITS. PDPageRemoveCosResource takes the same two pointers.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageAddCosResource_f")]
        public static extern void PDPageAddCosResource(IntPtr page, IntPtr resType, IntPtr resName, OPAQUE_64_BITS resObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageAddCosContents_f")]
        public static extern void PDPageAddCosContents(IntPtr page, OPAQUE_64_BITS newContents);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRemoveCosResource_f")]
        public static extern void PDPageRemoveCosResource(IntPtr page, IntPtr resType, IntPtr resName);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageRemoveCosContents_f")]
        public static extern void PDPageRemoveCosContents(IntPtr page);

        /// <summary>
        /// The bounding box is written through the reference; obj is a raw pointer supplied by the
        /// caller, such as one handed to an enumeration callback.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDGraphicGetBBox_f")]
        public static extern void PDGraphicGetBBox(IntPtr obj, ref ASFixedRect bboxP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDGraphicGetCurrentMatrix_f")]
        public static extern void PDGraphicGetCurrentMatrix(IntPtr obj, ref ASFixedMatrix matrix);

        /// <summary>
        /// stateLen gives the byte size of the record the caller passes, for example
        /// Marshal.SizeOf&lt;PDGraphicState&gt;().
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDGraphicGetState_f")]
        public static extern void PDGraphicGetState(IntPtr obj, ref PDGraphicState stateP, int stateLen);

        /// <summary>
        /// enumProc is kept alive for this call by the marshaler and clientData passes through
        /// untouched, the same callback shape as the other enumerators in this class.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextEnum_f")]
        public static extern void PDTextEnum(IntPtr text, PDStringEnumProc enumProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextGetState_f")]
        public static extern void PDTextGetState(IntPtr obj, ref PDTextState stateP, int stateLen);

        /// <summary>
        /// The monitor record goes by ref, and any delegates it holds must stay reachable until
        /// PDPathEnum returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPathEnum_f")]
        public static extern void PDPathEnum(IntPtr obj, ref PDPathEnumMonitorRec mon, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPathGetPaintOp_f")]
        public static extern int PDPathGetPaintOp(IntPtr obj);

        /// <summary>
        /// Same length-beside-record pattern as the graphic state getter, here with PDImageAttrs
        /// and attrsLen.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDInlineImageGetAttrs_f")]
        public static extern void PDInlineImageGetAttrs(IntPtr obj, ref PDImageAttrs attrsP, int attrsLen);

        /// <summary>
        /// data must point to at least dataLen bytes of caller-owned unmanaged memory;
        /// PDInlineImageColorSpaceGetIndexLookup below takes the same pointer-and-length pair.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDInlineImageGetData_f")]
        public static extern void PDInlineImageGetData(IntPtr obj, IntPtr data, int dataLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDInlineImageColorSpaceGetIndexLookup_f")]
        public static extern void PDInlineImageColorSpaceGetIndexLookup(IntPtr image, IntPtr data, int dataLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDXObjectGetSubtype_f")]
        public static extern ushort PDXObjectGetSubtype(IntPtr xObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDXObjectGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDXObjectGetCosObj(IntPtr xObj);

        /// <summary>
        /// PDXObjectGetData takes no buffer; its data reaches managed code only through
        /// getDataProc, with clientData passed through untouched. The length reported here is an
        /// int.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDXObjectGetDataLength_f")]
        public static extern int PDXObjectGetDataLength(IntPtr xObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDXObjectGetData_f")]
        public static extern void PDXObjectGetData(IntPtr obj, PDGetDataProc getDataProc, IntPtr clientData);

        /// <summary>
        /// Filters are reported one by one to the callback rather than returned, so a caller
        /// collecting them appends inside the callback.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDXObjectEnumFilters_f")]
        public static extern void PDXObjectEnumFilters(IntPtr obj, PDXObjectFilterEnumProc proc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDImageGetAttrs_f")]
        public static extern void PDImageGetAttrs(IntPtr obj, ref PDImageAttrs attrsP, int attrsLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDImageColorSpaceGetIndexLookup_f")]
        public static extern void PDImageColorSpaceGetIndexLookup(IntPtr xobj, IntPtr data, int dataLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFormGetFormType_f")]
        public static extern int PDFormGetFormType(IntPtr obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFormGetBBox_f")]
        public static extern void PDFormGetBBox(IntPtr obj, ref ASFixedRect bboxP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFormGetMatrix_f")]
        public static extern void PDFormGetMatrix(IntPtr obj, ref ASFixedMatrix matrixP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFormGetXUIDCosObj_f")]
        public static extern OPAQUE_64_BITS PDFormGetXUIDCosObj(IntPtr obj);

        /// <summary>
        /// The resource monitor record goes by ref; delegates held inside it must stay reachable
        /// until PDFormEnumResources returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFormEnumResources_f")]
        public static extern void PDFormEnumResources(IntPtr obj, ref PDResourceEnumMonitorRec mon, IntPtr clientData);

        /// <summary>
        /// Same ref-monitor shape as PDPathEnum; PDFormEnumPaintProcWithParams further down takes
        /// one params record instead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFormEnumPaintProc_f")]
        public static extern void PDFormEnumPaintProc(IntPtr obj, ref PDGraphicEnumMonitorRec mon, IntPtr clientData);

        /// <summary>
        /// Each character procedure is handed to proc; PDCharProcEnum and PDCharProcGetCosObj take
        /// the obj pointer that the callback receives.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontEnumCharProcs_f")]
        public static extern void PDFontEnumCharProcs(IntPtr font, PDCharProcEnumProc proc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDCharProcEnum_f")]
        public static extern void PDCharProcEnum(IntPtr obj, ref PDGraphicEnumMonitorRec mon, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDCharProcGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDCharProcGetCosObj(IntPtr obj);

        /// <summary>
        /// PDThreadNew returns a value that by name pairs with PDThreadDestroy; beads hang off a
        /// thread through PDThreadGetFirstBead and PDThreadSetFirstBead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadNew_f")]
        public static extern OPAQUE_64_BITS PDThreadNew(IntPtr aDocP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadDestroy_f")]
        public static extern void PDThreadDestroy(OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadGetFirstBead_f")]
        public static extern OPAQUE_64_BITS PDThreadGetFirstBead(OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadSetFirstBead_f")]
        public static extern void PDThreadSetFirstBead(OPAQUE_64_BITS thread, OPAQUE_64_BITS newFirstBead);

        /// <summary>
        /// infoKey and buffer are both raw pointers; bufSize is the byte size of buffer, and the
        /// getter's int result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadGetInfo_f")]
        public static extern int PDThreadGetInfo(OPAQUE_64_BITS thread, IntPtr infoKey, IntPtr buffer, int bufSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadSetInfo_f")]
        public static extern void PDThreadSetInfo(OPAQUE_64_BITS thread, IntPtr infoKey, IntPtr buffer, int bufSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadIsValid_f")]
        public static extern ushort PDThreadIsValid(OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDThreadGetCosObj(OPAQUE_64_BITS thread);

        [DllImport("CommonLookGA.api", EntryPoint = "PDThreadFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDThreadFromCosObj(OPAQUE_64_BITS obj);

        /// <summary>
        /// destRect goes by ref; the bead value returned pairs by name with PDBeadDestroy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadNew_f")]
        public static extern OPAQUE_64_BITS PDBeadNew(IntPtr page, ref ASFixedRect destRect);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadDestroy_f")]
        public static extern void PDBeadDestroy(OPAQUE_64_BITS bead);

        /// <summary>
        /// PDBeadGetNext and PDBeadGetPrev return bead values of the same type, so a walk feeds
        /// each result back in; PDBeadIsValid tests a returned value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetNext_f")]
        public static extern OPAQUE_64_BITS PDBeadGetNext(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetPrev_f")]
        public static extern OPAQUE_64_BITS PDBeadGetPrev(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadInsert_f")]
        public static extern void PDBeadInsert(OPAQUE_64_BITS bead, OPAQUE_64_BITS newNext);

        /// <summary>
        /// Returns a page pointer through an Acquire call, so by name it is released with
        /// PDPageRelease like one from PDDocAcquirePage.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadAcquirePage_f")]
        public static extern IntPtr PDBeadAcquirePage(OPAQUE_64_BITS bead, IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadSetPage_f")]
        public static extern void PDBeadSetPage(OPAQUE_64_BITS bead, IntPtr newPage);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetRect_f")]
        public static extern void PDBeadGetRect(OPAQUE_64_BITS bead, ref ASFixedRect rectP);

        /// <summary>
        /// The destination rect goes by ref here, while the page setter just above takes a page
        /// pointer by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadSetRect_f")]
        public static extern void PDBeadSetRect(OPAQUE_64_BITS bead, ref ASFixedRect newDestRect);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadIsValid_f")]
        public static extern ushort PDBeadIsValid(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetThread_f")]
        public static extern OPAQUE_64_BITS PDBeadGetThread(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetIndex_f")]
        public static extern int PDBeadGetIndex(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadEqual_f")]
        public static extern ushort PDBeadEqual(OPAQUE_64_BITS bead, OPAQUE_64_BITS bead2);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDBeadGetCosObj(OPAQUE_64_BITS bead);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBeadFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDBeadFromCosObj(OPAQUE_64_BITS obj);

        /// <summary>
        /// initialRect goes by ref, so a caller must pass an ASFixedRect variable even when the fit
        /// type makes the rect irrelevant; initialZoom and pageNumber are ints.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestCreate_f")]
        public static extern OPAQUE_64_BITS PDViewDestCreate(IntPtr doc, IntPtr initialPage, ushort initialFitType, ref ASFixedRect initialRect, int initialZoom, int pageNumber);

        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestDestroy_f")]
        public static extern void PDViewDestDestroy(OPAQUE_64_BITS dest);

        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestIsValid_f")]
        public static extern ushort PDViewDestIsValid(OPAQUE_64_BITS dest);

        /// <summary>
        /// Four outputs come back through references: a page number, a fit type, a rect and a zoom,
        /// so the caller passes four variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestGetAttr_f")]
        public static extern void PDViewDestGetAttr(OPAQUE_64_BITS dest, ref int pageNum, ref ushort fitType, ref ASFixedRect destRect, ref int zoom);

        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDViewDestGetCosObj(OPAQUE_64_BITS dest);

        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDViewDestFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectDestroy_f")]
        public static extern void PDTextSelectDestroy(IntPtr text);

        /// <summary>
        /// PDTextSelectEnumQuads and PDTextSelectEnumText each take a delegate kept alive for the
        /// call and a procObj passed through untouched.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectEnumQuads_f")]
        public static extern void PDTextSelectEnumQuads(IntPtr text, PDTextSelectEnumQuadProc proc, IntPtr procObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectEnumText_f")]
        public static extern void PDTextSelectEnumText(IntPtr text, PDTextSelectEnumTextProc proc, IntPtr procObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectGetPage_f")]
        public static extern int PDTextSelectGetPage(IntPtr text);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectGetBoundingRect_f")]
        public static extern void PDTextSelectGetBoundingRect(IntPtr text, ref ASFixedRect boundRectP);

        /// <summary>
        /// list is a ref HiliteEntry, so an array is passed by ref to its first element with
        /// listLen no greater than the elements from that index; an array of 4 entries passed from
        /// index 0 allows listLen up to 4.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreatePageHilite_f")]
        public static extern IntPtr PDTextSelectCreatePageHilite(IntPtr page, ref HiliteEntry list, int listLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreateWordHilite_f")]
        public static extern IntPtr PDTextSelectCreateWordHilite(IntPtr page, ref HiliteEntry list, int listLen);

        /// <summary>
        /// index selects the range and the record is written through the reference;
        /// PDTextSelectGetRangeCount gives the count to bound a loop over index.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectGetRange_f")]
        public static extern void PDTextSelectGetRange(IntPtr textP, int index, ref PDTextSelectRangeRec range);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectGetRangeCount_f")]
        public static extern int PDTextSelectGetRangeCount(IntPtr textP);

        /// <summary>
        /// Takes an array of ranges by ref to its first element, with rangeCount as the number of
        /// records to read from there.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreateRanges_f")]
        public static extern IntPtr PDTextSelectCreateRanges(IntPtr page, ref PDTextSelectRangeRec range, int rangeCount);

        /// <summary>
        /// Writes three pointers and a word count into the caller's variables. Nothing here frees
        /// the three pointers; by name the matching release is PDWordFinderReleaseWordList, which
        /// takes the same word finder and the same pgNum.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderAcquireWordList_f")]
        public static extern void PDWordFinderAcquireWordList(IntPtr wObj, int pgNum, ref IntPtr wInfoP, ref IntPtr xySortTable, ref IntPtr rdOrderTable, ref int numWords);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderGetLatestAlgVersion_f")]
        public static extern short PDWordFinderGetLatestAlgVersion(IntPtr wObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderReleaseWordList_f")]
        public static extern void PDWordFinderReleaseWordList(IntPtr wObj, int pgNum);

        /// <summary>
        /// Ends a word finder by name; the IntPtr the caller holds is not cleared.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderDestroy_f")]
        public static extern void PDWordFinderDestroy(IntPtr wObj);

        /// <summary>
        /// wordProc is kept alive for this call; the ushort result comes back separately from
        /// whatever the callback sees.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderEnumWords_f")]
        public static extern ushort PDWordFinderEnumWords(IntPtr wObj, int PageNum, PDWordProc wordProc, IntPtr clientData);

        /// <summary>
        /// The length is a byte, so it ranges from 0 to 255.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetLength_f")]
        public static extern byte PDWordGetLength(IntPtr word);

        /// <summary>
        /// str must point to at least len bytes the caller allocates.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetString_f")]
        public static extern void PDWordGetString(IntPtr word, IntPtr str, int len);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetAttr_f")]
        public static extern ushort PDWordGetAttr(IntPtr word);

        /// <summary>
        /// cArr is a ref ushort used as an array by ref to its first element, and size is a short,
        /// so at most 32767 elements can be stated.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharacterTypes_f")]
        public static extern void PDWordGetCharacterTypes(IntPtr word, ref ushort cArr, short size);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharOffset_f")]
        public static extern ushort PDWordGetCharOffset(IntPtr word);

        /// <summary>
        /// The delta is an sbyte, so it ranges from -128 to 127.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharDelta_f")]
        public static extern sbyte PDWordGetCharDelta(IntPtr word);

        /// <summary>
        /// transTbl is a ref short array start and size a short; the short result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetStyleTransition_f")]
        public static extern short PDWordGetStyleTransition(IntPtr word, ref short transTbl, short size);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetNthCharStyle_f")]
        public static extern IntPtr PDWordGetNthCharStyle(IntPtr wObj, IntPtr word, int dex);

        /// <summary>
        /// The quad count is a short and PDWordGetNthQuad takes a short index, so a loop over quads
        /// stays within short range; each quad is written through a ref ASFixedQuad.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetNumQuads_f")]
        public static extern short PDWordGetNumQuads(IntPtr word);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetNthQuad_f")]
        public static extern ushort PDWordGetNthQuad(IntPtr word, short nTh, ref ASFixedQuad quad);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordIsRotated_f")]
        public static extern ushort PDWordIsRotated(IntPtr word);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFilterString_f")]
        public static extern ushort PDWordFilterString(ref ushort infoArray, IntPtr cNewWord, IntPtr cOldWord);

        /// <summary>
        /// buffer and bufferLen describe a caller-allocated area, and newLen is written back
        /// through its reference.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFilterWord_f")]
        public static extern ushort PDWordFilterWord(IntPtr word, IntPtr buffer, short bufferLen, ref short newLen);

        /// <summary>
        /// fileSys is ref and cannot be null; path and relativeToThisPath are raw pointers the
        /// caller supplies.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecNewFromASPath_f")]
        public static extern OPAQUE_64_BITS PDFileSpecNewFromASPath(IntPtr pdDoc, ref ASFileSysRec fileSys, IntPtr path, IntPtr relativeToThisPath);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDFileSpecFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecGetFileSys_f")]
        public static extern IntPtr PDFileSpecGetFileSys(OPAQUE_64_BITS fileSpec);

        /// <summary>
        /// Returns a raw path pointer acquired by name; relativeToThisPath is a raw pointer the
        /// caller supplies.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecAcquireASPath_f")]
        public static extern IntPtr PDFileSpecAcquireASPath(OPAQUE_64_BITS fileSpec, IntPtr relativeToThisPath);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDFileSpecGetCosObj(OPAQUE_64_BITS fileSpec);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecIsValid_f")]
        public static extern ushort PDFileSpecIsValid(OPAQUE_64_BITS fileSpec);

        /// <summary>
        /// The handler record and the context file-system record both go by ref;
        /// PDRegisterFileSpecHandlerByName further down adds a ushort name in front of the same
        /// arguments.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterFileSpecHandler_f")]
        public static extern void PDRegisterFileSpecHandler(ref ASFileSysRec contextFileSys, ref PDFileSpecHandlerRec fileSpecHandler, IntPtr fileSpecHandlerObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecGetDIPath_f")]
        public static extern int PDFileSpecGetDIPath(OPAQUE_64_BITS fileSpec, IntPtr buffer, int bufLen);

        /// <summary>
        /// PDPrefSetColorCal and PDPrefGetColorCal both pass the PDColorCal record by ref, with the
        /// ushort result separate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPrefSetColorCal_f")]
        public static extern ushort PDPrefSetColorCal(ref PDColorCal colorCal);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPrefGetColorCal_f")]
        public static extern ushort PDPrefGetColorCal(ref PDColorCal colorCal);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageNotifyContentsDidChangeEx_f")]
        public static extern void PDPageNotifyContentsDidChangeEx(IntPtr page, ushort invalidateViews);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocClearFlags_f")]
        public static extern void PDDocClearFlags(IntPtr doc, int flags);

        /// <summary>
        /// Same shape as the first PDPageDrawContentsToWindow overload, but the first argument is
        /// an object value rather than a page, and only the delegate and ref-rect form is declared.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDrawCosObjToWindow_f")]
        public static extern void PDDrawCosObjToWindow(OPAQUE_64_BITS cosObj, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, ref ASFixedRect updateRect, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        /// <summary>
        /// Opens from a raw file pointer rather than a path; authProc is kept alive for this call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpenFromASFile_f")]
        public static extern IntPtr PDDocOpenFromASFile(IntPtr aFile, PDAuthProc authProc, ushort doRepair);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecGetDoc_f")]
        public static extern IntPtr PDFileSpecGetDoc(OPAQUE_64_BITS fileSpec);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFileSpecGetFileSysName_f")]
        public static extern ushort PDFileSpecGetFileSysName(OPAQUE_64_BITS fileSpec);

        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterFileSpecHandlerByName_f")]
        public static extern void PDRegisterFileSpecHandlerByName(ushort specSysName, ref ASFileSysRec contextFileSys, ref PDFileSpecHandlerRec fileSpecHandler, IntPtr fileSpecHandlerObj);

        /// <summary>
        /// proc is a delegate kept alive for the call, the token record is written through the
        /// reference, and the uint result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageStmGetToken_f")]
        public static extern uint PDPageStmGetToken(IntPtr stm, uint flags, PDPageStmStringOverflowProc proc, IntPtr procClientData, ref PDPageStmTokenRec pageStmToken);

        /// <summary>
        /// Several outputs come back through references: two uint values and an OPAQUE_64_BITS
        /// image dictionary, while resDict goes in by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageStmGetInlineImage_f")]
        public static extern uint PDPageStmGetInlineImage(IntPtr stm, uint flags, IntPtr cosDoc, OPAQUE_64_BITS resDict, PDPageStmImageDataProc proc, IntPtr procClientData, ref uint imageRawDataStmOffsetP, ref uint imageRawDataLenP, ref OPAQUE_64_BITS imageDict);

        [DllImport("CommonLookGA.api", EntryPoint = "PDViewDestResolve_f")]
        public static extern OPAQUE_64_BITS PDViewDestResolve(OPAQUE_64_BITS dest, IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransIsValid_f")]
        public static extern ushort PDTransIsValid(OPAQUE_64_BITS pdt);

        /// <summary>
        /// Takes no arguments and returns a transition value of the same type as
        /// PDPageGetTransition, which can be compared with PDTransEqual.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTransNull_f")]
        public static extern OPAQUE_64_BITS PDTransNull();

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDTransFromCosObj(OPAQUE_64_BITS coLayer);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDTransGetCosObj(OPAQUE_64_BITS pdl);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransEqual_f")]
        public static extern ushort PDTransEqual(OPAQUE_64_BITS pdtOne, OPAQUE_64_BITS pdtTwo);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageHasTransition_f")]
        public static extern ushort PDPageHasTransition(IntPtr pdp);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetTransition_f")]
        public static extern OPAQUE_64_BITS PDPageGetTransition(IntPtr pdp);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetTransition_f")]
        public static extern void PDPageSetTransition(IntPtr pdp, OPAQUE_64_BITS pdt);

        /// <summary>
        /// Durations are ints named with an fx prefix; PDPageGetDuration, PDPageSetDuration,
        /// PDTransNew and PDTransGetDuration all use that int form.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetDuration_f")]
        public static extern int PDPageGetDuration(IntPtr pdp);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetDuration_f")]
        public static extern void PDPageSetDuration(IntPtr pdp, int fxDuration);

        /// <summary>
        /// PDTransNewFromCosDoc and PDTransNew differ only in their first pointer argument;
        /// asaSubtype is a ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTransNewFromCosDoc_f")]
        public static extern OPAQUE_64_BITS PDTransNewFromCosDoc(IntPtr cd, ushort asaSubtype, int fxDuration);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransNew_f")]
        public static extern OPAQUE_64_BITS PDTransNew(IntPtr pdd, ushort asaSubtype, int fxDuration);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransGetSubtype_f")]
        public static extern ushort PDTransGetSubtype(OPAQUE_64_BITS pdt);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTransGetDuration_f")]
        public static extern int PDTransGetDuration(OPAQUE_64_BITS pdt);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocReadAhead_f")]
        public static extern void PDDocReadAhead(IntPtr doc, uint flags, IntPtr clientData);

        /// <summary>
        /// The Ex opener adds authProcClientData, passed through untouched, beside the PDAuthProcEx
        /// delegate; fileSys is still ref and cannot be null.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpenEx_f")]
        public static extern IntPtr PDDocOpenEx(IntPtr fileName, ref ASFileSysRec fileSys, PDAuthProcEx authProcEx, IntPtr authProcClientData, ushort doRepair);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpenFromASFileEx_f")]
        public static extern IntPtr PDDocOpenFromASFileEx(IntPtr aFile, PDAuthProcEx authProcEx, IntPtr authProcClientData, ushort doRepair);

        /// <summary>
        /// Like PDRegisterCryptHandler plus clientData; pdfName and userName are temporary ANSI
        /// copies that live only for the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterCryptHandlerEx_f")]
        public static extern void PDRegisterCryptHandlerEx(ref PDCryptHandlerRec handler, [In] [MarshalAs(UnmanagedType.LPStr)] string pdfName, [In] [MarshalAs(UnmanagedType.LPStr)] string userName, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetCryptHandlerClientData_f")]
        public static extern IntPtr PDDocGetCryptHandlerClientData(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetFullScreen_f")]
        public static extern ushort PDDocGetFullScreen(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetFullScreen_f")]
        public static extern void PDDocSetFullScreen(IntPtr pdDoc, ushort fs);

        /// <summary>
        /// All save options travel in one record passed by reference, so filling a local
        /// PDDocSaveParamsRec and passing ref to it needs no separate allocation.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSaveWithParams_f")]
        public static extern void PDDocSaveWithParams(IntPtr doc, ref PDDocSaveParamsRec inParams);

        /// <summary>
        /// _string carries its underscore because string is a C# keyword; the key is a raw pointer
        /// plus stringLen in bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeLookup_f")]
        public static extern OPAQUE_64_BITS PDNameTreeLookup(OPAQUE_64_BITS nameTree, IntPtr _string, int stringLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetDescendant_f")]
        public static extern IntPtr PDFontGetDescendant(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetEncodingName_f")]
        public static extern IntPtr PDFontGetEncodingName(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetCIDSystemInfo_f")]
        public static extern ushort PDFontGetCIDSystemInfo(IntPtr font);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetCIDSystemSupplement_f")]
        public static extern int PDFontGetCIDSystemSupplement(IntPtr font);

        /// <summary>
        /// inPdfStr is marshaled through the process ANSI code page and inPdfStrSize is passed
        /// separately, while the output goes into a caller-allocated buffer of outHostStrSize
        /// bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDXlateToHostEx_f")]
        public static extern int PDXlateToHostEx([In] [MarshalAs(UnmanagedType.LPStr)] string inPdfStr, int inPdfStrSize, IntPtr outHostStr, int outHostStrSize);

        /// <summary>
        /// bUseUnicode is a raw ushort; the input string is marshaled as ANSI and the output buffer
        /// is caller-allocated with outPDFStrSize bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDXlateToPDFDocEncEx_f")]
        public static extern int PDXlateToPDFDocEncEx(ushort bUseUnicode, [In] [MarshalAs(UnmanagedType.LPStr)] string inHostStr, int inHostStrSize, IntPtr outPDFStr, int outPDFStrSize);

        /// <summary>
        /// cp is marshaled as a temporary null-terminated ANSI copy, so the native side sees the
        /// bytes of that conversion rather than UTF-16 chars.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDHostMBLen_f")]
        public static extern int PDHostMBLen([In] [MarshalAs(UnmanagedType.LPStr)] string cp);

        [DllImport("CommonLookGA.api", EntryPoint = "PDGetHostEncoding_f")]
        public static extern int PDGetHostEncoding();

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateWordFinderUCS_f")]
        public static extern IntPtr PDDocCreateWordFinderUCS(IntPtr doc, short algVersion, ushort rdFlags, IntPtr clientData);

        /// <summary>
        /// PDFontXlateToHost and PDFontXlateToUCS share one shape: an input pointer and length, an
        /// output pointer and length, and a raw int result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontXlateToHost_f")]
        public static extern int PDFontXlateToHost(IntPtr fontP, IntPtr inP, int inLen, IntPtr outP, int outLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontXlateToUCS_f")]
        public static extern int PDFontXlateToUCS(IntPtr fontP, IntPtr inP, int inLen, IntPtr outP, int outLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocFromCosDoc_f")]
        public static extern IntPtr PDDocFromCosDoc(IntPtr cosDoc);

        /// <summary>
        /// resourceType is a ushort and enumProc is kept alive for the call; startPage and endPage
        /// bound the pages covered.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumResources_f")]
        public static extern void PDDocEnumResources(IntPtr pdDoc, int startPage, int endPage, ushort resourceType, CosObjEnumProc enumProc, IntPtr clientData);

        /// <summary>
        /// noteTitle is a temporary ANSI copy with noteTitleLen as its byte count, color goes by
        /// ref, and importFilter may be null, marshaling as a null function pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocImportCosDocNotes_f")]
        public static extern int PDDocImportCosDocNotes(IntPtr doc, IntPtr src, [In] [MarshalAs(UnmanagedType.LPStr)] string noteTitle, int noteTitleLen, ref PDColorValueRec color, IntPtr progMon, IntPtr monClientData, PDDocWillImportAnnotCallback importFilter);

        /// <summary>
        /// unused1 is ref and so must still be a real ASFileSysRec variable, while unused2 to
        /// unused4 are IntPtr and can be IntPtr.Zero; numNotesP is written back through its
        /// reference.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocExportNotes_f")]
        public static extern IntPtr PDDocExportNotes(IntPtr doc, ref ASFileSysRec unused1, IntPtr unused2, IntPtr unused3, IntPtr unused4, PDDocWillExportAnnotCallback exportFilter, ref int numNotesP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetAnnotSequence_f")]
        public static extern int PDPageGetAnnotSequence(IntPtr page, OPAQUE_64_BITS annot);

        /// <summary>
        /// The handler record goes by ref; any delegates in it must stay reachable for as long as
        /// the native side may call them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterAnnotHandler_f")]
        public static extern void PDRegisterAnnotHandler(ref PDAnnotHandlerRec handler);

        [DllImport("CommonLookGA.api", EntryPoint = "PDGetAnnotHandlerByName_f")]
        public static extern IntPtr PDGetAnnotHandlerByName(ushort name);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeNew_f")]
        public static extern OPAQUE_64_BITS PDNameTreeNew(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDNameTreeFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDNameTreeGetCosObj(OPAQUE_64_BITS theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeIsValid_f")]
        public static extern ushort PDNameTreeIsValid(OPAQUE_64_BITS theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeEqual_f")]
        public static extern ushort PDNameTreeEqual(OPAQUE_64_BITS tree1, OPAQUE_64_BITS tree2);

        /// <summary>
        /// Key and value are both OPAQUE_64_BITS by value here, while the lookup and removal calls
        /// below take the key as bytes with a length.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreePut_f")]
        public static extern void PDNameTreePut(OPAQUE_64_BITS theTree, OPAQUE_64_BITS key, OPAQUE_64_BITS value);

        /// <summary>
        /// Two overloads share PDNameTreeGet_f: this one marshals name as a temporary ANSI copy,
        /// the next accepts an IntPtr to bytes the caller laid out. In both the length is a byte
        /// count and value is written through the reference, separately from the ushort result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeGet_f")]
        public static extern ushort PDNameTreeGet(OPAQUE_64_BITS theTree, [In] [MarshalAs(UnmanagedType.LPStr)] string name, int nameLen, ref OPAQUE_64_BITS value);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeGet_f")]
        public static extern ushort PDNameTreeGet(OPAQUE_64_BITS theTree, IntPtr key, int keyLen, ref OPAQUE_64_BITS value);

        /// <summary>
        /// The removal overloads mirror the lookup pair: a string form marshaled as ANSI and an
        /// IntPtr form for raw bytes, each with a byte length.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeRemove_f")]
        public static extern void PDNameTreeRemove(OPAQUE_64_BITS theTree, [In] [MarshalAs(UnmanagedType.LPStr)] string key, int keyLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeRemove_f")]
        public static extern void PDNameTreeRemove(OPAQUE_64_BITS theTree, IntPtr key, int keyLen);

        /// <summary>
        /// PDNameTreeEnum and PDNameTreeEnumFunction share a signature but bind to different
        /// exports; both keep proc alive only for the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeEnum_f")]
        public static extern void PDNameTreeEnum(OPAQUE_64_BITS theTree, CosObjEnumProc proc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeEnumFunction_f")]
        public static extern void PDNameTreeEnumFunction(OPAQUE_64_BITS theTree, CosObjEnumProc proc, IntPtr clientData);

        /// <summary>
        /// The tree is chosen by a ushort; PDDocCreateNameTree and PDDocRemoveNameTree take the
        /// same selector.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNameTree_f")]
        public static extern OPAQUE_64_BITS PDDocGetNameTree(IntPtr thePDDoc, ushort theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateNameTree_f")]
        public static extern OPAQUE_64_BITS PDDocCreateNameTree(IntPtr thePDDoc, ushort theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRemoveNameTree_f")]
        public static extern void PDDocRemoveNameTree(IntPtr thePDDoc, ushort theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelIsValid_f")]
        public static extern ushort PDPageLabelIsValid(OPAQUE_64_BITS pgLabel);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelEqual_f")]
        public static extern ushort PDPageLabelEqual(OPAQUE_64_BITS pdlOne, OPAQUE_64_BITS pdlTwo);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDPageLabelGetCosObj(OPAQUE_64_BITS pdl);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDPageLabelFromCosObj(OPAQUE_64_BITS cosLabel);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelGetStyle_f")]
        public static extern ushort PDPageLabelGetStyle(OPAQUE_64_BITS pgLabel);

        /// <summary>
        /// The prefix comes back as a raw pointer with its length written through prefixLen;
        /// Marshal.PtrToStringAnsi(ptr, prefixLen) reads exactly that many bytes instead of
        /// scanning for a terminator.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelGetPrefix_f")]
        public static extern IntPtr PDPageLabelGetPrefix(OPAQUE_64_BITS pgLabel, ref int prefixLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelGetStart_f")]
        public static extern int PDPageLabelGetStart(OPAQUE_64_BITS pgLabel);

        /// <summary>
        /// Besides the label value, the page range it covers is written into firstPage and
        /// lastPage, so the caller passes two int variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetPageLabel_f")]
        public static extern OPAQUE_64_BITS PDDocGetPageLabel(IntPtr pdDoc, int pageNum, ref int firstPage, ref int lastPage);

        /// <summary>
        /// prefix becomes a temporary ANSI copy with prefixLen as its byte count; style is a ushort
        /// and startAt an int.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageLabelNew_f")]
        public static extern OPAQUE_64_BITS PDPageLabelNew(IntPtr pdDoc, ushort style, [In] [MarshalAs(UnmanagedType.LPStr)] string prefix, int prefixLen, int startAt);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetPageLabel_f")]
        public static extern void PDDocSetPageLabel(IntPtr pdDoc, int pageNum, OPAQUE_64_BITS pgLabel);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRemovePageLabel_f")]
        public static extern void PDDocRemovePageLabel(IntPtr pdDoc, int pageNum);

        /// <summary>
        /// All open options ride in one record passed by ref, and the result is a document pointer
        /// like those from PDDocOpen.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocOpenWithParams_f")]
        public static extern IntPtr PDDocOpenWithParams(ref PDDocOpenParamsRec openParams);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocReadAheadPages_f")]
        public static extern void PDDocReadAheadPages(IntPtr doc, int startPage, int nPages);

        /// <summary>
        /// Same caller-allocated buffer pattern as the title getters, with bufferLen in bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetLabelForPageNum_f")]
        public static extern int PDDocGetLabelForPageNum(IntPtr pdDoc, int pageNum, IntPtr buffer, int bufferLen);

        /// <summary>
        /// labelStr is marshaled as ANSI and labelLen is its byte count; PDDocFindPageNumForLabelEx
        /// further down takes the label as a raw pointer instead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocFindPageNumForLabel_f")]
        public static extern int PDDocFindPageNumForLabel(IntPtr pdDoc, [In] [MarshalAs(UnmanagedType.LPStr)] string labelStr, int labelLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocImportNotes_f")]
        public static extern int PDDocImportNotes(IntPtr doc, IntPtr sourceDoc, IntPtr progMon, IntPtr monClientData, PDDocWillImportAnnotCallback importFilter);

        /// <summary>
        /// cacheImageP is written back through its reference; print is a ushort and tickLimit a
        /// uint passed straight through.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDImageSelectAlternate_f")]
        public static extern OPAQUE_64_BITS PDImageSelectAlternate(OPAQUE_64_BITS image, ushort print, uint tickLimit, ref ushort cacheImageP, IntPtr callData);

        /// <summary>
        /// The three PDImageSel functions share the callData pointer parameter that
        /// PDImageSelectAlternate also takes; this one writes a rect and two matrices through
        /// references.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDImageSelGetGeoAttr_f")]
        public static extern void PDImageSelGetGeoAttr(IntPtr callData, ref ASFixedRect updateBBoxP, ref ASFixedMatrix imageToDefaultMatrixP, ref ASFixedMatrix imageToDevMatrixP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDImageSelGetDeviceAttr_f")]
        public static extern void PDImageSelGetDeviceAttr(IntPtr callData, ref short colorSpaceP, ref uint bitsPerPixelP, ref ushort deviceTypeP);

        /// <summary>
        /// newUserMatrix is passed by value, so the native side gets a copy of the caller's matrix.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDImageSelAdjustMatrix_f")]
        public static extern void PDImageSelAdjustMatrix(IntPtr callData, ASFixedMatrix newUserMatrix);

        /// <summary>
        /// inVals and outVals are ref float, so two float arrays are passed by ref to their first
        /// elements; the caller sizes outVals for what the native side writes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDApplyFunction_f")]
        public static extern void PDApplyFunction(OPAQUE_64_BITS funcDict, ref float inVals, ref float outVals);

        /// <summary>
        /// Keys in these number-tree functions are plain ints, unlike the byte-string keys of the
        /// name-tree functions, so no length argument goes with them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeNew_f")]
        public static extern OPAQUE_64_BITS PDNumTreeNew(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeFromCosObj_f")]
        public static extern OPAQUE_64_BITS PDNumTreeFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDNumTreeGetCosObj(OPAQUE_64_BITS theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeIsValid_f")]
        public static extern ushort PDNumTreeIsValid(OPAQUE_64_BITS theTree);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeEqual_f")]
        public static extern ushort PDNumTreeEqual(OPAQUE_64_BITS tree1, OPAQUE_64_BITS tree2);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreePut_f")]
        public static extern void PDNumTreePut(OPAQUE_64_BITS theTree, int key, OPAQUE_64_BITS value);

        /// <summary>
        /// value is written through its reference and the ushort result comes back separately.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeGet_f")]
        public static extern ushort PDNumTreeGet(OPAQUE_64_BITS theTree, int key, ref OPAQUE_64_BITS value);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeRemove_f")]
        public static extern void PDNumTreeRemove(OPAQUE_64_BITS theTree, int key);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeEnum_f")]
        public static extern void PDNumTreeEnum(OPAQUE_64_BITS theTree, CosObjEnumProc proc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNumTreeEnumFunction_f")]
        public static extern void PDNumTreeEnumFunction(OPAQUE_64_BITS theTree, CosObjEnumProc proc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFontFromCosObj_f")]
        public static extern IntPtr PDFontFromCosObj(OPAQUE_64_BITS fontObj);

        /// <summary>
        /// _params carries an underscore because params is a C# keyword; the copy options ride in
        /// one record passed by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCopyToFile_f")]
        public static extern void PDDocCopyToFile(IntPtr pdDoc, ref PDDocCopyParamsRec _params);

        /// <summary>
        /// reqObj and reqOpr are uints and authData a raw pointer; the result is a signed short.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocPermRequest_f")]
        public static extern short PDDocPermRequest(IntPtr pdDoc, uint reqObj, uint reqOpr, IntPtr authData);

        /// <summary>
        /// Unlike every other string parameter in the class, password is marshaled as LPWStr, a
        /// null-terminated UTF-16 copy that lives only for the call, so no ANSI conversion takes
        /// place and characters outside the code page pass through.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocPermRequestCL_f")]
        public static extern short PDDocPermRequestCL(IntPtr pdDoc, uint reqObj, uint reqOpr, [In] [MarshalAs(UnmanagedType.LPWStr)] string password);

        /// <summary>
        /// The box is chosen by a ushort name and filled through the reference, while PDPageSetBox
        /// takes the struct by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetBox_f")]
        public static extern ushort PDPageGetBox(IntPtr page, ushort boxName, ref ASFixedRect box);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageSetBox_f")]
        public static extern void PDPageSetBox(IntPtr page, ushort boxName, ASFixedRect box);

        [DllImport("CommonLookGA.api", EntryPoint = "PDLinkAnnotRemoveAction_f")]
        public static extern void PDLinkAnnotRemoveAction(OPAQUE_64_BITS aLinkAnnot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkRemoveAction_f")]
        public static extern void PDBookmarkRemoveAction(OPAQUE_64_BITS aBookmark);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRemoveOpenAction_f")]
        public static extern void PDDocRemoveOpenAction(IntPtr doc);

        /// <summary>
        /// PDNameTreeNotifyNameAdded and PDNameTreeNotifyNameRemoved take tree and key values by
        /// value; nothing here changes the tree itself.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeNotifyNameAdded_f")]
        public static extern void PDNameTreeNotifyNameAdded(OPAQUE_64_BITS theTree, OPAQUE_64_BITS key, OPAQUE_64_BITS value);

        [DllImport("CommonLookGA.api", EntryPoint = "PDNameTreeNotifyNameRemoved_f")]
        public static extern void PDNameTreeNotifyNameRemoved(OPAQUE_64_BITS theTree, OPAQUE_64_BITS removedName);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetPageObjByNum_f")]
        public static extern OPAQUE_64_BITS PDDocGetPageObjByNum(IntPtr pdd, int nPage);

        /// <summary>
        /// Uses the same PDTextSelectEnumTextProc delegate type as PDTextSelectEnumText, so one
        /// callback method can serve both.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectEnumTextUCS_f")]
        public static extern void PDTextSelectEnumTextUCS(IntPtr textP, PDTextSelectEnumTextProc proc, IntPtr procData);

        /// <summary>
        /// Two overloads reach PDPageDrawContentsToWindowEx_f, matching the first and third forms
        /// of the non-Ex call with an extra uint flags; the IntPtr form allows IntPtr.Zero for both
        /// updateRect and cancelProc.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToWindowEx_f")]
        public static extern void PDPageDrawContentsToWindowEx(IntPtr page, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, uint flags, ref ASFixedRect updateRect, ASCancelProc cancelProc, IntPtr cancelProcClientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToWindowEx_f")]
        public static extern void PDPageDrawContentsToWindowEx(IntPtr page, IntPtr window, IntPtr displayContext, ushort isDPS, ref ASFixedMatrix matrix, uint flags, IntPtr updateRect, IntPtr cancelProc, IntPtr cancelProcClientData);

        /// <summary>
        /// The bookmark color record is filled through its reference and PDBookmarkSetColor below
        /// takes it the same way; flags for bookmarks are ints.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetColor_f")]
        public static extern ushort PDBookmarkGetColor(OPAQUE_64_BITS bm, ref PDColorValueRec pdcvOut);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetColor_f")]
        public static extern void PDBookmarkSetColor(OPAQUE_64_BITS bm, ref PDColorValueRec pdcvIn);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkGetFlags_f")]
        public static extern int PDBookmarkGetFlags(OPAQUE_64_BITS bm);

        [DllImport("CommonLookGA.api", EntryPoint = "PDBookmarkSetFlags_f")]
        public static extern void PDBookmarkSetFlags(OPAQUE_64_BITS bm, int nFlags);

        /// <summary>
        /// Like PDDocExportNotes but with a PDAnnotArrayRec passed by ref; unused1 is still ref and
        /// cannot be null.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocExportSomeNotes_f")]
        public static extern IntPtr PDDocExportSomeNotes(IntPtr doc, ref ASFileSysRec unused1, IntPtr unused2, IntPtr unused3, IntPtr unused4, PDDocWillExportAnnotCallback exportFilter, ref PDAnnotArrayRec pdanArray, ref int numNotesP);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageHasTransparency_f")]
        public static extern ushort PDPageHasTransparency(IntPtr pdPage, ushort includeAnnotAppearances);

        /// <summary>
        /// PDTextSelectCreatePageHiliteEx, CreateWordHiliteEx and CreateRangesEx add a short
        /// WFVersion to the earlier forms and keep their array-by-first-element parameters.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreatePageHiliteEx_f")]
        public static extern IntPtr PDTextSelectCreatePageHiliteEx(IntPtr page, ref HiliteEntry list, int listLen, short WFVersion);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreateWordHiliteEx_f")]
        public static extern IntPtr PDTextSelectCreateWordHiliteEx(IntPtr page, ref HiliteEntry list, int listLen, short WFVersion);

        [DllImport("CommonLookGA.api", EntryPoint = "PDTextSelectCreateRangesEx_f")]
        public static extern IntPtr PDTextSelectCreateRangesEx(IntPtr page, ref PDTextSelectRangeRec range, int rangeCount, short WFVersion);

        /// <summary>
        /// table is a raw pointer to memory the caller provides; the ushort result is raw.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetPalette_f")]
        public static extern ushort PDPageGetPalette(IntPtr page, IntPtr displayContext, IntPtr table);

        /// <summary>
        /// proc is kept alive for the call and includeOPI is a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageEnumInks_f")]
        public static extern void PDPageEnumInks(IntPtr pdPage, PDPageEnumInksCallback proc, IntPtr clientData, ushort includeOPI);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageMakeSeparations_f")]
        public static extern void PDPageMakeSeparations(IntPtr pdPage, ref PDHostSepsSpecRec spec);

        /// <summary>
        /// The word-finder configuration record goes by ref; outUnicode is a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateWordFinderEx_f")]
        public static extern IntPtr PDDocCreateWordFinderEx(IntPtr doc, short algVersion, ushort outUnicode, ref PDWordFinderConfigRec wbConfig);

        /// <summary>
        /// bytesConsumed and offsetLen are written back through references, beside the uint result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharOffsetEx_f")]
        public static extern uint PDWordGetCharOffsetEx(IntPtr word, uint byteIdx, ref uint bytesConsumed, ref uint offsetLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharQuad_f")]
        public static extern ushort PDWordGetCharQuad(IntPtr word, uint byteIdx, ref ASFixedQuad quad);

        /// <summary>
        /// PDWordGetNumHiliteChar gives a uint count, and PDWordGetByteIdxFromHiliteChar maps an
        /// index below that count to a byte index usable with PDWordGetCharQuad and
        /// PDWordGetCharOffsetEx.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetNumHiliteChar_f")]
        public static extern uint PDWordGetNumHiliteChar(IntPtr word);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetByteIdxFromHiliteChar_f")]
        public static extern uint PDWordGetByteIdxFromHiliteChar(IntPtr word, uint charIdx);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetASText_f")]
        public static extern void PDWordGetASText(IntPtr word, uint filter, IntPtr str);

        /// <summary>
        /// fList is a ref uint used as an array start and size a uint count of elements.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetCharEncFlags_f")]
        public static extern void PDWordGetCharEncFlags(IntPtr word, ref uint fList, uint size);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordGetAttrEx_f")]
        public static extern ushort PDWordGetAttrEx(IntPtr word, uint groupID);

        /// <summary>
        /// wList is a ref IntPtr, so an IntPtr[] of word pointers is passed by ref to its first
        /// element, with wListLen no larger than the elements from that index.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordCreateTextSelect_f")]
        public static extern IntPtr PDWordCreateTextSelect(IntPtr page, ref IntPtr wList, uint wListLen);

        /// <summary>
        /// ucsStr is a ref ushort, so the caller passes the first element of a ushort array holding
        /// the text; strLen and charOffsetAdj are uints passed straight through, and wordProc is
        /// kept alive for the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderEnumWordsStr_f")]
        public static extern ushort PDWordFinderEnumWordsStr(IntPtr wObj, ref ushort ucsStr, uint strLen, uint charOffsetAdj, PDWordProc wordProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDRegisterActionHandler_f")]
        public static extern void PDRegisterActionHandler(ref PDActionHandlerRec handler);

        /// <summary>
        /// PDActionCopy returns an IntPtr that PDActionCanPaste, PDActionPaste and
        /// PDActionDestroyClipboardData take as data; by name the last ends that data's life, so it
        /// comes after any paste that uses it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDActionCanCopy_f")]
        public static extern ushort PDActionCanCopy(OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionCopy_f")]
        public static extern IntPtr PDActionCopy(OPAQUE_64_BITS action);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionCanPaste_f")]
        public static extern ushort PDActionCanPaste(IntPtr dest, IntPtr data);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionPaste_f")]
        public static extern OPAQUE_64_BITS PDActionPaste(IntPtr dest, IntPtr data);

        [DllImport("CommonLookGA.api", EntryPoint = "PDActionDestroyClipboardData_f")]
        public static extern void PDActionDestroyClipboardData(IntPtr data);

        /// <summary>
        /// name is a raw pointer; the group pointer returned pairs by name with PDOCGDestroy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGCreate_f")]
        public static extern IntPtr PDOCGCreate(IntPtr pdDoc, IntPtr name);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGCreateFromCosObj_f")]
        public static extern IntPtr PDOCGCreateFromCosObj(OPAQUE_64_BITS ocgObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGDestroy_f")]
        public static extern void PDOCGDestroy(IntPtr pdocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDOCGGetCosObj(IntPtr pdocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetFromCosObj_f")]
        public static extern IntPtr PDOCGGetFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetPDDoc_f")]
        public static extern IntPtr PDOCGGetPDDoc(IntPtr pdocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetName_f")]
        public static extern void PDOCGSetName(IntPtr pdocg, IntPtr name);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetName_f")]
        public static extern IntPtr PDOCGGetName(IntPtr pdocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetInitialState_f")]
        public static extern void PDOCGSetInitialState(IntPtr pdocg, IntPtr pdOCCfg, ushort onOff);

        /// <summary>
        /// initState is written through its reference and the ushort result is separate from it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetInitialState_f")]
        public static extern ushort PDOCGGetInitialState(IntPtr pdocg, IntPtr pdOCCfg, ref ushort initState);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGRemoveInitialState_f")]
        public static extern void PDOCGRemoveInitialState(IntPtr pdocg, IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetUsageDictEntry_f")]
        public static extern void PDOCGSetUsageDictEntry(IntPtr pdocg, ushort usagekey, OPAQUE_64_BITS usageinfo);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGHasUsageInfo_f")]
        public static extern ushort PDOCGHasUsageInfo(IntPtr pdocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetUsageEntry_f")]
        public static extern OPAQUE_64_BITS PDOCGGetUsageEntry(IntPtr pdocg, ushort entry);

        /// <summary>
        /// intent is a ref ushort, so one value or the first element of a ushort array is passed;
        /// PDOCGGetIntent returns a raw pointer instead.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetIntent_f")]
        public static extern void PDOCGSetIntent(IntPtr pdocg, ref ushort intent);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetIntent_f")]
        public static extern IntPtr PDOCGGetIntent(IntPtr pdocg);

        /// <summary>
        /// State is read and set per context: both calls take the group and an ocContext pointer,
        /// with the state as a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetCurrentState_f")]
        public static extern ushort PDOCGGetCurrentState(IntPtr pdocg, IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetCurrentState_f")]
        public static extern void PDOCGSetCurrentState(IntPtr pdocg, IntPtr ocContext, ushort newState);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGUsedInOCContext_f")]
        public static extern ushort PDOCGUsedInOCContext(IntPtr pdocg, IntPtr pdocctx);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGUsedInOCConfig_f")]
        public static extern ushort PDOCGUsedInOCConfig(IntPtr pdocg, IntPtr pdoccfg);

        /// <summary>
        /// PDPageEnumOCGs and PDDocEnumOCGs share one delegate type; each keeps enumProc alive only
        /// for its call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageEnumOCGs_f")]
        public static extern void PDPageEnumOCGs(IntPtr pdPage, PDOCGEnumProc enumProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumOCGs_f")]
        public static extern void PDDocEnumOCGs(IntPtr pdDoc, PDOCGEnumProc enumProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetOCGs_f")]
        public static extern IntPtr PDPageGetOCGs(IntPtr pdPage);

        /// <summary>
        /// ocgs is a ref IntPtr, so a caller with several group pointers places them in an IntPtr[]
        /// and passes ref to its first element; policy is a byte.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDCreate_f")]
        public static extern IntPtr PDOCMDCreate(IntPtr pdDoc, ref IntPtr ocgs, byte policy);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDFindOrCreate_f")]
        public static extern IntPtr PDOCMDFindOrCreate(IntPtr pdDoc, ref IntPtr ocgs, byte policy);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDOCMDGetCosObj(IntPtr pdocmd);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDGetPDDoc_f")]
        public static extern IntPtr PDOCMDGetPDDoc(IntPtr pdocmd);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDGetFromCosObj_f")]
        public static extern IntPtr PDOCMDGetFromCosObj(OPAQUE_64_BITS obj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDGetOCGs_f")]
        public static extern IntPtr PDOCMDGetOCGs(IntPtr pdocmd);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDGetVisPolicy_f")]
        public static extern byte PDOCMDGetVisPolicy(IntPtr pdocmd);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotSetOCMD_f")]
        public static extern void PDAnnotSetOCMD(OPAQUE_64_BITS annot, IntPtr pdocmd);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotGetOCMD_f")]
        public static extern IntPtr PDAnnotGetOCMD(OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotRemoveOCMD_f")]
        public static extern void PDAnnotRemoveOCMD(OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDIsCurrentlyVisible_f")]
        public static extern ushort PDOCMDIsCurrentlyVisible(IntPtr pdocmd, IntPtr ocContext);

        /// <summary>
        /// pdocmds is a ref IntPtr array start, like the ocgs list of PDOCMDCreate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDsAreCurrentlyVisible_f")]
        public static extern ushort PDOCMDsAreCurrentlyVisible(ref IntPtr pdocmds, IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotIsCurrentlyVisible_f")]
        public static extern ushort PDAnnotIsCurrentlyVisible(OPAQUE_64_BITS annot, IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCMDsMakeContentVisible_f")]
        public static extern ushort PDOCMDsMakeContentVisible(ref IntPtr ocmds, IntPtr ocContext);

        /// <summary>
        /// The context pointer returned pairs by name with PDOCContextFree, as do those from
        /// PDOCContextMakeCopy, PDOCContextNewWithOCDisabled and PDOCContextNewWithInitialState.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextNew_f")]
        public static extern IntPtr PDOCContextNew(byte policy, IntPtr otherCtx, IntPtr pdOCCfg, IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextFree_f")]
        public static extern void PDOCContextFree(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetOCContext_f")]
        public static extern IntPtr PDDocGetOCContext(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextGetPDDoc_f")]
        public static extern IntPtr PDOCContextGetPDDoc(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextInit_f")]
        public static extern void PDOCContextInit(IntPtr ocContext, byte policy, IntPtr otherCtx, IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextMakeCopy_f")]
        public static extern IntPtr PDOCContextMakeCopy(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextNewWithOCDisabled_f")]
        public static extern IntPtr PDOCContextNewWithOCDisabled(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextNewWithInitialState_f")]
        public static extern IntPtr PDOCContextNewWithInitialState(IntPtr pdDoc);

        /// <summary>
        /// pdocgs and states are both refs used as array starts, one of IntPtr and one of ushort,
        /// so the two arrays line up element by element.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextGetOCGStates_f")]
        public static extern void PDOCContextGetOCGStates(IntPtr ocContext, ref IntPtr pdocgs, ref ushort states);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextSetOCGStates_f")]
        public static extern void PDOCContextSetOCGStates(IntPtr ocContext, ref IntPtr pdocgs, ref ushort newStates);

        /// <summary>
        /// _event carries an underscore because event is a C# keyword; it is a raw ushort in all
        /// three auto-state functions.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextMakeCopyWithAutoStateChanges_f")]
        public static extern IntPtr PDOCContextMakeCopyWithAutoStateChanges(IntPtr inCtx, IntPtr cfg, ushort _event);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextFindAutoStateChanges_f")]
        public static extern IntPtr PDOCContextFindAutoStateChanges(IntPtr ctx, IntPtr cfg, ushort _event);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextApplyAutoStateChanges_f")]
        public static extern ushort PDOCContextApplyAutoStateChanges(IntPtr ctx, IntPtr cfg, ushort _event);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextSetOCDrawEnumType_f")]
        public static extern void PDOCContextSetOCDrawEnumType(IntPtr ocContext, byte dt);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextGetOCDrawEnumType_f")]
        public static extern byte PDOCContextGetOCDrawEnumType(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextSetIntent_f")]
        public static extern void PDOCContextSetIntent(IntPtr ocContext, ref ushort intent);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextGetIntent_f")]
        public static extern IntPtr PDOCContextGetIntent(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextSetNonOCDrawing_f")]
        public static extern void PDOCContextSetNonOCDrawing(IntPtr ocContext, ushort drawNonOC);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextGetNonOCDrawing_f")]
        public static extern ushort PDOCContextGetNonOCDrawing(IntPtr ocContext);

        /// <summary>
        /// Push and Pop act on a stack kept by the native side for the given context. Nothing
        /// managed tracks its depth, so each PDOCContextPushOCMD needs a later PDOCContextPopOCMD
        /// on the same context, and PDOCContextResetOCMDStack takes only the context.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextResetOCMDStack_f")]
        public static extern void PDOCContextResetOCMDStack(IntPtr pdOCContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextPushOCMD_f")]
        public static extern void PDOCContextPushOCMD(IntPtr pdOCContext, IntPtr pdOCMD);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextPopOCMD_f")]
        public static extern void PDOCContextPopOCMD(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextContentIsVisible_f")]
        public static extern ushort PDOCContextContentIsVisible(IntPtr ocContext);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextXObjectIsVisible_f")]
        public static extern ushort PDOCContextXObjectIsVisible(IntPtr pdOCContext, OPAQUE_64_BITS obj);

        /// <summary>
        /// The configuration pointer returned pairs by name with PDOCConfigDestroy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigCreate_f")]
        public static extern IntPtr PDOCConfigCreate(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigDestroy_f")]
        public static extern void PDOCConfigDestroy(IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetOCConfig_f")]
        public static extern IntPtr PDDocGetOCConfig(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetPDDoc_f")]
        public static extern IntPtr PDOCConfigGetPDDoc(IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetCosObj_f")]
        public static extern OPAQUE_64_BITS PDOCConfigGetCosObj(IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigSetOCGOrder_f")]
        public static extern void PDOCConfigSetOCGOrder(IntPtr pdOCCfg, OPAQUE_64_BITS orderArray);

        /// <summary>
        /// orderObj is written through its reference and the ushort result is separate from it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetOCGOrder_f")]
        public static extern ushort PDOCConfigGetOCGOrder(IntPtr pdOCCfg, ref OPAQUE_64_BITS orderObj);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigMakeRadioButtonGroup_f")]
        public static extern void PDOCConfigMakeRadioButtonGroup(IntPtr pdOCCfg, ref IntPtr ocgs);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetRadioButtonGroupForOCG_f")]
        public static extern IntPtr PDOCConfigGetRadioButtonGroupForOCG(IntPtr pdOCCfg, IntPtr ocg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetAllRadioButtonGroups_f")]
        public static extern IntPtr PDOCConfigGetAllRadioButtonGroups(IntPtr pdOCCfg);

        /// <summary>
        /// onOCGs and offOCGs are ref IntPtr array starts; bs is a byte here but an IntPtr in
        /// PDOCConfigGetInitState.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigSetInitState_f")]
        public static extern void PDOCConfigSetInitState(IntPtr pdOCCfg, byte bs, ref IntPtr onOCGs, ref IntPtr offOCGs);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetInitState_f")]
        public static extern void PDOCConfigGetInitState(IntPtr pdOCCfg, IntPtr bs, ref IntPtr onOCGs, ref IntPtr offOCGs);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigSetName_f")]
        public static extern void PDOCConfigSetName(IntPtr pdOCCfg, IntPtr name);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetName_f")]
        public static extern IntPtr PDOCConfigGetName(IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigSetCreator_f")]
        public static extern void PDOCConfigSetCreator(IntPtr pdOCCfg, IntPtr creator);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetCreator_f")]
        public static extern IntPtr PDOCConfigGetCreator(IntPtr pdOCCfg);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigSetIntent_f")]
        public static extern void PDOCConfigSetIntent(IntPtr pdOCCfg, ref ushort intent);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCConfigGetIntent_f")]
        public static extern IntPtr PDOCConfigGetIntent(IntPtr pdOCCfg);

        /// <summary>
        /// enumProc is kept alive for the call and clientData passes through untouched.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocEnumOCConfigs_f")]
        public static extern void PDDocEnumOCConfigs(IntPtr pdDoc, PDOCConfigEnumProc enumProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocHasOC_f")]
        public static extern ushort PDDocHasOC(IntPtr pdDoc);

        /// <summary>
        /// The group count is a uint, while PDDocGetOCGs returns a raw pointer to the groups.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetNumOCGs_f")]
        public static extern uint PDDocGetNumOCGs(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetOCGs_f")]
        public static extern IntPtr PDDocGetOCGs(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocReplaceOCG_f")]
        public static extern void PDDocReplaceOCG(IntPtr replaceOCG, IntPtr keepOCG);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGSetUserOverride_f")]
        public static extern void PDOCGSetUserOverride(IntPtr ocg, IntPtr ctx, ushort overridden);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCGGetUserOverride_f")]
        public static extern ushort PDOCGGetUserOverride(IntPtr ocg, IntPtr ctx);

        [DllImport("CommonLookGA.api", EntryPoint = "PDOCContextClearAllUserOverrides_f")]
        public static extern void PDOCContextClearAllUserOverrides(IntPtr ctx);

        /// <summary>
        /// PDPageFlattenOC and PDDocFlattenOC take a context pointer and return a raw ushort.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageFlattenOC_f")]
        public static extern ushort PDPageFlattenOC(IntPtr pdPage, IntPtr context);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocFlattenOC_f")]
        public static extern ushort PDDocFlattenOC(IntPtr pdDoc, IntPtr context);

        /// <summary>
        /// PDPageDrawContentsWithParams and PDDrawCosObjWithParams take one PDDrawParamsRec by ref
        /// in place of the long argument lists of the window-drawing calls.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsWithParams_f")]
        public static extern void PDPageDrawContentsWithParams(IntPtr page, ref PDDrawParamsRec _params);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDrawCosObjWithParams_f")]
        public static extern void PDDrawCosObjWithParams(OPAQUE_64_BITS cosObj, ref PDDrawParamsRec _params);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFormEnumPaintProcWithParams_f")]
        public static extern void PDFormEnumPaintProcWithParams(IntPtr obj, ref PDGraphicEnumParamsRec _params);

        [DllImport("CommonLookGA.api", EntryPoint = "PDCharProcEnumWithParams_f")]
        public static extern void PDCharProcEnumWithParams(IntPtr obj, ref PDGraphicEnumParamsRec _params);

        /// <summary>
        /// Same outputs as PDDocFinderAcquireWordList with an added ocContext, and by name released
        /// the same way with PDWordFinderReleaseWordList.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderAcquireVisibleWordList_f")]
        public static extern void PDWordFinderAcquireVisibleWordList(IntPtr wObj, int pgNum, IntPtr ocContext, ref IntPtr wInfoP, ref IntPtr xySortTable, ref IntPtr rdOrderTable, ref int numWords);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordIsCurrentlyVisible_f")]
        public static extern ushort PDWordIsCurrentlyVisible(IntPtr word, int pageNum, IntPtr ctx);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordMakeVisible_f")]
        public static extern ushort PDWordMakeVisible(IntPtr word, int pageNum, IntPtr ctx);

        [DllImport("CommonLookGA.api", EntryPoint = "PDWordFinderEnumVisibleWords_f")]
        public static extern ushort PDWordFinderEnumVisibleWords(IntPtr wObj, int PageNum, IntPtr ocContext, PDWordProc wordProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageGetVisibleBBox_f")]
        public static extern void PDPageGetVisibleBBox(IntPtr page, IntPtr ocContext, ushort includeAnnots, ref ASFixedRect fr);

        /// <summary>
        /// Filters are named by ushort; cryptData is a raw pointer with cryptDataLen bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewCryptFilterMethod_f")]
        public static extern void PDDocSetNewCryptFilterMethod(IntPtr doc, ushort filterName, ushort method);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewCryptFilterData_f")]
        public static extern void PDDocSetNewCryptFilterData(IntPtr doc, ushort filterName, IntPtr cryptData, int cryptDataLen);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewDefaultFilters_f")]
        public static extern void PDDocSetNewDefaultFilters(IntPtr doc, ushort defaultStmFilterName, ushort defaultStrFilterName);

        [DllImport("CommonLookGA.api", EntryPoint = "PDCryptAuthorizeFilterAccess_f")]
        public static extern ushort PDCryptAuthorizeFilterAccess(IntPtr doc, ushort handlerName, ushort filterName, ushort bEncrypt);

        /// <summary>
        /// The marshaler guarantees requestProc only for the duration of this call; if the native
        /// side calls it after returning, the caller must keep the delegate reachable until then.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRequestPages_f")]
        public static extern void PDDocRequestPages(IntPtr doc, int startPage, int nPages, PDDocRequestPagesProc requestProc, IntPtr clientData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRequestEntireFile_f")]
        public static extern void PDDocRequestEntireFile(IntPtr doc, PDDocRequestEntireFileProc requestProc, IntPtr clientData);

        /// <summary>
        /// The annotation clipboard calls follow the action ones: PDAnnotCopy yields an IntPtr that
        /// PDAnnotCanPaste, PDAnnotPaste and PDAnnotDestroyClipboardData take, with center by ref
        /// for the paste pair.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotCanCopy_f")]
        public static extern ushort PDAnnotCanCopy(IntPtr sourcePage, OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotCopy_f")]
        public static extern IntPtr PDAnnotCopy(IntPtr sourcePage, OPAQUE_64_BITS annot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotCanPaste_f")]
        public static extern ushort PDAnnotCanPaste(IntPtr destPage, ref ASFixedPoint center, IntPtr data);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotPaste_f")]
        public static extern OPAQUE_64_BITS PDAnnotPaste(IntPtr destPage, ref ASFixedPoint center, IntPtr data);

        [DllImport("CommonLookGA.api", EntryPoint = "PDAnnotDestroyClipboardData_f")]
        public static extern void PDAnnotDestroyClipboardData(IntPtr data);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocReadAheadEmbeddedFile_f")]
        public static extern void PDDocReadAheadEmbeddedFile(IntPtr doc, OPAQUE_64_BITS embeddedFileObj);

        /// <summary>
        /// currentAuthData is a raw pointer passed beside the ushort handler name.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetNewCryptHandlerEx_f")]
        public static extern void PDDocSetNewCryptHandlerEx(IntPtr pdDoc, ushort newCryptHandler, IntPtr currentAuthData);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetTrapped_f")]
        public static extern ushort PDDocGetTrapped(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetTrapped_f")]
        public static extern void PDDocSetTrapped(IntPtr pdDoc, ushort newValue);

        /// <summary>
        /// The label is written into a text object the caller supplies as a raw pointer, unlike
        /// PDDocGetLabelForPageNum, which fills a byte buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetLabelForPageNumEx_f")]
        public static extern void PDDocGetLabelForPageNumEx(IntPtr pdDoc, int pageNum, IntPtr text);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocFindPageNumForLabelEx_f")]
        public static extern int PDDocFindPageNumForLabelEx(IntPtr pdDoc, IntPtr labelText);

        /// <summary>
        /// removePrefix is a raw ushort and nameToFill a raw pointer to a text object the caller
        /// supplies.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFontGetASTextName_f")]
        public static extern void PDFontGetASTextName(IntPtr font, ushort removePrefix, IntPtr nameToFill);

        /// <summary>
        /// The metadata functions pass every text argument as a raw IntPtr, so the caller creates
        /// those objects and passes their pointers.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetXAPMetadata_f")]
        public static extern IntPtr PDDocGetXAPMetadata(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetXAPMetadata_f")]
        public static extern void PDDocSetXAPMetadata(IntPtr pdDoc, IntPtr metadataASText);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCalculateImplicitMetadata_f")]
        public static extern void PDDocCalculateImplicitMetadata(IntPtr pdDoc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetXAPMetadataProperty_f")]
        public static extern IntPtr PDDocGetXAPMetadataProperty(IntPtr pdDoc, IntPtr namespaceName, IntPtr path);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetXAPMetadataArrayItem_f")]
        public static extern IntPtr PDDocGetXAPMetadataArrayItem(IntPtr pdDoc, IntPtr namespaceName, IntPtr path, int index);

        /// <summary>
        /// Returns a raw pointer; index is an int and the namespace, prefix, path and value are all
        /// raw pointers.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetXAPMetadataArrayItem_f")]
        public static extern IntPtr PDDocSetXAPMetadataArrayItem(IntPtr pdDoc, IntPtr namespaceName, IntPtr namespacePrefix, IntPtr path, int index, IntPtr newValue);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCountXAPMetadataArrayItems_f")]
        public static extern int PDDocCountXAPMetadataArrayItems(IntPtr pdDoc, IntPtr namespaceName, IntPtr path);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocSetXAPMetadataProperty_f")]
        public static extern void PDDocSetXAPMetadataProperty(IntPtr pdDoc, IntPtr namespaceName, IntPtr namespacePrefix, IntPtr path, IntPtr newValue);

        /// <summary>
        /// The root is written through the reference and the ushort result comes separately;
        /// PDDocCreateStructTreeRoot writes through the same kind of reference.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDDocGetStructTreeRoot_f")]
        public static extern ushort PDDocGetStructTreeRoot(IntPtr pdDoc, ref OPAQUE_64_BITS treeRoot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocCreateStructTreeRoot_f")]
        public static extern void PDDocCreateStructTreeRoot(IntPtr pdDoc, ref OPAQUE_64_BITS treeRoot);

        [DllImport("CommonLookGA.api", EntryPoint = "PDDocRemoveStructTreeRoot_f")]
        public static extern void PDDocRemoveStructTreeRoot(IntPtr pdDoc);

        /// <summary>
        /// attrsSize gives the byte size of the record passed by ref, for example
        /// Marshal.SizeOf&lt;PDEFontAttrs&gt;(); flags is a uint.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFindSysFont_f")]
        public static extern IntPtr PDFindSysFont(ref PDEFontAttrs attrs, uint attrsSize, uint flags);

        /// <summary>
        /// mmDesignVector and designVecLength are ref ints, the first used as an array start and
        /// the second as its length.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDFindSysFontEx_f")]
        public static extern IntPtr PDFindSysFontEx(ref PDEFontAttrs attrs, uint attrsSize, uint flags, ref int mmDesignVector, ref int designVecLength);

        [DllImport("CommonLookGA.api", EntryPoint = "PDFindSysFontForPDEFont_f")]
        public static extern IntPtr PDFindSysFontForPDEFont(IntPtr font, uint flags);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingGetWMode_f")]
        public static extern short PDSysEncodingGetWMode(IntPtr sysEnc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingIsIdentity_f")]
        public static extern ushort PDSysEncodingIsIdentity(IntPtr sysEnc);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingIsMultiByte_f")]
        public static extern ushort PDSysEncodingIsMultiByte(IntPtr sysEnc);

        /// <summary>
        /// The only declaration with an explicit CharSet, which restates the DllImport default of
        /// Ansi. The string[] marshals as a native array of pointers, each to an ANSI copy of one
        /// element; the array and its copies are freed after the call, so any pointer into them is
        /// invalid once it returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingCreateFromBaseName_f", CharSet = CharSet.Ansi)]
        public static extern IntPtr PDSysEncodingCreateFromBaseName(ushort baseEncName, [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] encdiff);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingCreateFromCMapName_f")]
        public static extern IntPtr PDSysEncodingCreateFromCMapName(ushort cmapName);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetCreateFlags_f")]
        public static extern int PDSysFontGetCreateFlags(IntPtr sysFont, IntPtr sysEnc);

        /// <summary>
        /// codePage is an int and wMode a short, the same type PDSysEncodingGetWMode returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysEncodingCreateFromCodePage_f")]
        public static extern IntPtr PDSysEncodingCreateFromCodePage(int codePage, short wMode);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetAttrs_f")]
        public static extern void PDSysFontGetAttrs(IntPtr sysFont, ref PDEFontAttrs attrsP, uint attrsSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetWidths_f")]
        public static extern void PDSysFontGetWidths(IntPtr sysFont, ref short widthsP);

        /// <summary>
        /// widthsP is a ref short array start and mmDesignVector a ref int array start.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetWidthsEx_f")]
        public static extern void PDSysFontGetWidthsEx(IntPtr sysFont, ref short widthsP, ref int mmDesignVector);

        /// <summary>
        /// encodingNameP is written back through its reference beside the pointer result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetEncoding_f")]
        public static extern IntPtr PDSysFontGetEncoding(IntPtr sysFont, ref ushort encodingNameP);

        /// <summary>
        /// infoSize gives the byte size of the PDEFontInfoRec passed by ref.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetInfo_f")]
        public static extern void PDSysFontGetInfo(IntPtr sysFont, ref PDEFontInfoRec infoP, uint infoSize);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetName_f")]
        public static extern ushort PDSysFontGetName(IntPtr sysFont);

        /// <summary>
        /// Returns a raw pointer acquired by name, paired with PDSysFontReleasePlatformData below.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontAcquirePlatformData_f")]
        public static extern IntPtr PDSysFontAcquirePlatformData(IntPtr sysFont);

        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontReleasePlatformData_f")]
        public static extern void PDSysFontReleasePlatformData(ref PDSysFontPlatData platDataP);

        /// <summary>
        /// Three outputs come back through references: two ushort names and an int supplement.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetCIDSystemInfo_f")]
        public static extern void PDSysFontGetCIDSystemInfo(IntPtr sysFont, ref ushort registry, ref ushort ordering, ref int supplement);

        /// <summary>
        /// Eight refs carry the outputs: two ushort presence markers, two int defaults and two
        /// OPAQUE_64_BITS width values, with ordering the single ushort input.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDSysFontGetType0Widths_f")]
        public static extern void PDSysFontGetType0Widths(IntPtr sysFont, ushort ordering, ref ushort hasDW, ref int dw, ref OPAQUE_64_BITS w, ref ushort hasDW2, ref int dw2, ref OPAQUE_64_BITS w2);

        /// <summary>
        /// Both memory-drawing calls take a PDPageDrawMParams record by ref and return a raw uint;
        /// they differ only in the export they bind to.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToMemoryWithParams_f")]
        public static extern uint PDPageDrawContentsToMemoryWithParams(IntPtr page, ref PDPageDrawMParams drawParam);

        [DllImport("CommonLookGA.api", EntryPoint = "PDPageDrawContentsToMemory_f")]
        public static extern uint PDPageDrawContentsToMemory(IntPtr page, ref PDPageDrawMParams drawParam);
    }
}
