/*
 * Declares the signatures for page content changes and for annotation add, remove and print
 * notifications. Pages and documents arrive as raw IntPtr handles, and annotations by value as
 * OPAQUE_64_BITS copies. Page numbers, indices and statuses arrive as plain Int32 values.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of the following Acrobat Notification(Callbacks)
	*   - PDPageDidAddAnnot
	*   - PDPageDidPrintAnnot
	*   - PDPageDidPrintAnnots
	*   - PDPageDidRemoveAnnot
	*   - PDPageDidRemoveAnnotEx
	*   - PDPageWillAddAnnot
	*   - PDPageWillPrintAnnot
	*   - PDPageWillPrintAnnots
	*   - PDPageWillRemoveAnnot
	*/

    public delegate void    PDPageContentsDidChange(IntPtr page, IntPtr clientData);
    /// <summary>
    /// invalidateViews is taken as a raw 16-bit value, not a bool, so no conversion happens.
    /// </summary>
    public   delegate   void      PDPageContentsDidChangeEx(IntPtr page, UInt16 invalidateViews, IntPtr clientData);
    public delegate void    PDPageDidAddAnnot(IntPtr page,
                OPAQUE_64_BITS annot,
                Int32 error,
                IntPtr clientData);
    public delegate void    PDPageDidPrintAnnot(OPAQUE_64_BITS annot, Int32 page, Int32 status, IntPtr clientData);
    public delegate void    PDPageDidPrintAnnots(IntPtr doc, Int32 page, IntPtr stm, IntPtr clientData);
    /// <summary>
    /// This form reports the removed annotation only by its Int32 index, while
    /// PDPageDidRemoveAnnotEx passes the annotation value itself.
    /// </summary>
    public delegate void    PDPageDidRemoveAnnot(IntPtr page, Int32 annotIndex, Int32 error, IntPtr clientData);
    public delegate void    PDPageDidRemoveAnnotEx(IntPtr page, OPAQUE_64_BITS removedAnnot, Int32 error, IntPtr clientData);
    public delegate void    PDPageWillAddAnnot(IntPtr page, Int32 addAfter, OPAQUE_64_BITS annot, IntPtr clientData);
    public delegate void    PDPageWillPrintAnnot(OPAQUE_64_BITS annot, Int32 page, IntPtr clientData);
    public delegate void    PDPageWillPrintAnnots(IntPtr doc, Int32 page, IntPtr stm, IntPtr clientData);
    public delegate void PDPageWillRemoveAnnot(IntPtr page, Int32 annotIndex, IntPtr clientData);
}
