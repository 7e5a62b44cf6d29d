/*
 * Declares the delegate signatures through which native document notifications reach managed
 * handlers. They cover page insertion, deletion, moves and replacement, printing, saving, threads,
 * annotation import and export, optional content and metadata. Many events come as Will and Did
 * pairs, and several Did forms add an error argument that their Will form lacks. Page numbers and
 * error codes arrive as plain Int32 values, documents and streams as raw IntPtr handles, and
 * parameter records by reference.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    public delegate  void    PDDocCalculateMetadata(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocDidAddThread(IntPtr doc, OPAQUE_64_BITS thread, IntPtr clientData);
    public delegate void    PDDocDidChangePageAreas(
        IntPtr pdDoc,
        Int32 areaMask,
        Int32 firstPage,
        Int32 lastPage,
        IntPtr clientData);
    /// <summary>
    /// op is a raw 16-bit code, passed through without conversion to any enumeration.
    /// </summary>
    public delegate void    PDDocDidChangePages(
        IntPtr doc,
        Int16 op,
        Int32 fromPage,
        Int32 toPage,
        Int32 error,
        IntPtr clientData);
    public delegate void    PDDocDidChangeThumbs(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocDidClose(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocDidDeletePages(IntPtr doc, Int32 fromPage, Int32 toPage, Int32 error, IntPtr clientData);
    public delegate void    PDDocDidExportAnnots(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocDidImportAnnots(IntPtr doc, IntPtr clientData);
    /// <summary>
    /// The insert position and the source page range are plain Int32 values with no range check on
    /// the managed side, and srcDoc is a second raw document handle.
    /// </summary>
    public delegate void    PDDocDidInsertPages(IntPtr doc,
				    Int32 insertAfterThisPage, 
				    IntPtr srcDoc, 
				    Int32 srcFromPage, 
				    Int32 srcToPage, 
				    Int32 error, 
				    IntPtr clientData);
    /// <summary>
    /// The parameter is named _params because params is a C# keyword. Passing it by reference lets
    /// the handler read the native record, and any writes are copied back on return.
    /// </summary>
    public delegate void    PDDocDidInsertPagesEx(ref PDDocInsertPagesParamsRec _params, IntPtr clientData);
    public delegate void    PDDocDidMovePages(IntPtr doc, 
                    Int32 moveAfterThisPage, 
                    Int32  fromPage, 
                    Int32  toPage, 
                    Int32  error, 
                    IntPtr clientData);
    public delegate void    PDDocDidOpen(IntPtr doc, IntPtr clientData);
    /// <summary>
    /// stm is an untyped stream pointer that is not marshalled further.
    /// </summary>
    public delegate void    PDDocDidPrintPage(IntPtr doc, 
                Int32 page, 
                IntPtr stm, 
                Int32 error, 
                IntPtr clientData);
    public delegate void    PDDocDidPrintPages(IntPtr doc,
                Int32 fromPage,
                Int32 toPage,
                Int32 error,
                IntPtr clientData);
    /// <summary>
    /// The tile is identified as whichTile out of numTiles, whereas PDDocPrintingTiledPage locates
    /// it by row and column.
    /// </summary>
    public delegate void    PDDocDidPrintTiledPage(IntPtr doc,
        Int32 page,
        IntPtr stm,
        Int32 error,
        Int32 whichTile,
        Int32 numTiles,
        IntPtr clientData);
    public delegate void    PDDocDidRemoveThread(IntPtr doc, Int32 index, IntPtr clientData);
    public delegate void    PDDocDidReplacePages(IntPtr doc,
                Int32  fromPage,
                Int32  toPage,
                IntPtr srcDoc,
                Int32  srcFromPage,
                Int32  srcToPage,
                Int32  error,
                IntPtr  clientData);
    public delegate void    PDDocDidSave(IntPtr doc, Int32 err, IntPtr clientData);
    /// <summary>
    /// whatHappened is a single byte, and the object argument is named _object because object is a
    /// C# keyword.
    /// </summary>
    public delegate void    PDDocOCDidChange(IntPtr doc,
                        byte whatHappened,
                        IntPtr _object,
                        Int32 error,
                        IntPtr clientData);
    public delegate void   PDDocOCWillChange(IntPtr doc,
                        byte whatWillHappen,
                        IntPtr _object,
                        IntPtr clientData);
    public delegate void   PDDocPageLabelDidChange(IntPtr doc,
                        Int32 firstPage,
                        Int32 lastPage,
                        IntPtr clientData);
    public delegate void    PDDocPermsReady(IntPtr doc, IntPtr clientData);
     /// <summary>
     /// This tiled-page signature locates the tile by row and column within a grid of numRows by
     /// numColumns. It takes cropRegion and tile by reference, so native code sees any edits to
     /// them.
     /// </summary>
     public delegate void   PDDocPrintingTiledPage(IntPtr doc,
        Int32 page,
        IntPtr stm,
        Int32 whichRow,
        Int32 whichColumn,
        Int32 numRows,
        Int32 numColumns,
        ref ASFixedRect cropRegion,
        ref PDTileRec tile,
        IntPtr clientData);
    public delegate void    PDDocWillChangePages(IntPtr doc,
                Int16 op,
                Int32 fromPage,
                Int32 toPage,
                IntPtr clientData);
    public delegate void    PDDocWillClose(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocWillDeletePages(IntPtr doc, 
                Int32 fromPage, 
                Int32 toPage, 
                IntPtr clientData);
    public delegate void    PDDocWillExportAnnots(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocWillImportAnnots(IntPtr doc, IntPtr clientData);
    public delegate void    PDDocWillInsertPages(IntPtr doc,
                Int32  insertAfterThisPage, 
                IntPtr srcDoc, 
                Int32  srcFromPage, 
                Int32  srcToPage, 
                IntPtr clientData);
    public delegate void   PDDocWillInsertPagesEx(ref PDDocInsertPagesParamsRec _params, IntPtr clientData);
    public delegate void    PDDocWillMovePages(IntPtr doc,
                Int32 moveAfterThisPage,
                Int32 fromPage,
                Int32 toPage,
                IntPtr clientData);
    public delegate void    PDDocWillPrintDoc(IntPtr doc, IntPtr stm, Int32 psLevel, IntPtr clientData);
    public delegate void    PDDocWillPrintDocInMode(
                    IntPtr doc,
                    Int16 printMode,
                    IntPtr clientData);
    public delegate void    PDDocWillPrintPage(IntPtr doc, Int32 page, IntPtr stm, IntPtr clientData);
    /// <summary>
    /// psLevel and binaryOK come through as raw integers; binaryOK is 16 bits wide and is not
    /// marshalled as a bool.
    /// </summary>
    public delegate void    PDDocWillPrintPages(IntPtr doc,
                    Int32 fromPage,
                    Int32 toPage,
                    Int32 psLevel,
                    UInt16 binaryOK,
                    IntPtr clientData);
    /// <summary>
    /// cropRegion and tile are passed by reference, so edits the handler makes to either record
    /// reach the native caller after it returns.
    /// </summary>
    public delegate void    PDDocWillPrintTiledPage(IntPtr doc,
                    Int32 page,
                    IntPtr stm,
                    Int32 whichTile,
                    Int32 numTiles,
                    ref ASFixedRect cropRegion,
                    ref PDTileRec tile,
                    IntPtr clientData);
    public delegate void    PDDocWillRemoveThread(IntPtr doc, Int32 index, IntPtr clientData);
    public delegate void    PDDocWillReplacePages(IntPtr doc,
                    Int32 fromPage,
                    Int32 toPage,
                    IntPtr srcDoc,
                    Int32 srcFromPage,
                    Int32 srcToPage,
                    IntPtr clientData);
    public delegate void    PDDocWillSave(IntPtr doc, IntPtr clientData);
    /// <summary>
    /// Unlike PDDocWillSave, this form also passes the save parameters by reference, letting the
    /// handler read them and have its writes copied back.
    /// </summary>
    public delegate void    PDDocWillSaveEx(IntPtr doc, ref PDDocSaveParamsRec _params, IntPtr clientData);
}
