/*
 * Declares the delegate signatures for document-level notifications such as opening, closing,
 * activation, selection changes, printing and actions. Documents and page views arrive as raw
 * IntPtr handles. Names and actions arrive as OPAQUE_64_BITS values copied by value, so that
 * struct's layout decides what the handler reads. Each signature ends with a clientData pointer
 * that is handed over as is.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    public delegate void AVDocActivePageViewDidChange(
                    IntPtr avDoc,
                    IntPtr newPageView,
                    IntPtr oldPageView,
                    IntPtr clientData);
        public delegate void AVDocDidActivate(
            IntPtr doc,
            IntPtr clientData);
    /// <summary>
    /// selType is passed as a raw 16-bit value, and selData and addData are untyped pointers that
    /// are not marshalled further.
    /// </summary>
    public delegate void AVDocDidAddToSelection(
       IntPtr doc,
       UInt16 selType,
       IntPtr selData,
       IntPtr addData,
       IntPtr clientData);
    public delegate void AVDocDidClearSelection(
       IntPtr doc,
       IntPtr clientData);
    public delegate void AVDocDidClickName(
       IntPtr doc,
       OPAQUE_64_BITS NameObj,
       IntPtr clientData);
    public delegate void AVDocDidClose(
        IntPtr doc,
         IntPtr clientData);
    public delegate void AVDocDidDeactivate(
        IntPtr doc,
        IntPtr clientData);
    public delegate void AVDocDidDeleteSelection(
         IntPtr doc,
          UInt16 selType,
        IntPtr selData,
        IntPtr clientData);
    /// <summary>
    /// error is a plain int passed through untranslated; a nonzero value raises nothing on the
    /// managed side.
    /// </summary>
    public delegate void AVDocDidOpen(
    IntPtr doc,
    int error,
    IntPtr clientData);
    public delegate void AVDocDidPerformAction(
         IntPtr doc,
         OPAQUE_64_BITS action,
         int err,
         IntPtr clientData);
    public delegate void AVDocDidPrint(
    IntPtr doc,
    IntPtr clientData);
    public delegate void AVDocDidRemoveFromSelection(
     IntPtr doc,
     UInt16 selType,
     IntPtr selData,
     IntPtr remData,
     IntPtr clientData);
    public delegate void AVDocDidSetSelection(
     IntPtr doc,
     UInt16 selType,
     IntPtr selData,
     IntPtr clientData);
    public delegate void AVDocWantsToDie(
    IntPtr doc,
     IntPtr clientData);
    public delegate void AVDocWillClearSelection(
    IntPtr doc,
    UInt16 selType,
    IntPtr selData,
    IntPtr clientData);
    public delegate void AVDocWillClose(
    IntPtr doc,
    IntPtr clientData);
    /// <summary>
    /// fileSys is a ref to a record of delegate fields, so on entry each native function pointer in
    /// it becomes a delegate, and the record is copied back when the handler returns.
    /// </summary>
    public delegate void AVDocWillOpenFromFile(
    IntPtr fileName,
    ref ASFileSysRec fileSys,
    IntPtr clientData);
public delegate void AVDocWillOpenFromPDDoc(
    IntPtr pdDoc,
    IntPtr clientData);
        public delegate void AVDocWillPerformAction(
        IntPtr doc,
        OPAQUE_64_BITS action,
        IntPtr clientData);
    public delegate void AVDocWillPrint(
    IntPtr doc,
    IntPtr clientData);
}
