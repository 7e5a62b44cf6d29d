/*
 * Declares the signatures for print hooks tied to points in the print output: prolog, setup,
 * comments, procsets, page setup, trailers and graphics state. Each receives the output stream as
 * an untyped stm pointer, and the page-level hooks also get an Int32 page number.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of the following Acrobat Notifications:
	*   - PSPrintBeforeAcrobatProcsets
	*   - PSPrintBeforeEndComments
	*   - PSPrintBeforeEndSetup
	*   - PSPrintAfterBeginPageSetup
	*   - PSPrintAfterBeginProlog
	*   - PSPrintAfterBeginSetup
	*   - PSPrintAfterEmitExtGState
	*   - PSPrintAfterPageTrailer
	*   - PSPrintAfterTrailer
	*/

    public delegate void PSPrintAfterBeginPageSetup(IntPtr doc, Int32 page, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintAfterBeginProlog(IntPtr doc, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintAfterBeginSetup(IntPtr doc, IntPtr stm, IntPtr clientData);
    /// <summary>
    /// This hook alone takes no document handle, only the stream and clientData.
    /// </summary>
    public delegate void PSPrintAfterEmitExtGState(IntPtr stm, IntPtr clientData);
    public delegate void PSPrintAfterPageTrailer(IntPtr doc, Int32 page, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintAfterTrailer(IntPtr doc, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintBeforeAcrobatProcsets(IntPtr doc, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintBeforeEndComments(IntPtr doc, IntPtr stm, IntPtr clientData);
    public delegate void PSPrintBeforeEndSetup(IntPtr doc, IntPtr stm, IntPtr clientData);
}
