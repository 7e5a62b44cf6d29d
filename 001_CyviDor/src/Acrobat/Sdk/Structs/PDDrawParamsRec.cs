using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// Drawing parameters; size must equal the marshalled size of this struct.
    /// </summary>
    public struct PDDrawParamsRec
    {
        public System.UInt32 size;  /* IN: sizeof(PDDrawParamsRec) */
        public System.IntPtr window; /* IN: platform specific data for the window being drawn in */
        public System.IntPtr displayContext; /* IN: platform specific data that determines how and where drawing is to
                                        be done (e.g. an HDC, printer then the drawing will be scaled appropriately) */
        public ASFixedMatrix matrix; /* IN: page space to device space transformation to use */
        public uint flags; /* IN: PDDrawFlags */
        /// <summary>
        /// A pointer to an ASFixedRect that the caller keeps alive until the call returns, or
        /// IntPtr.Zero for no clip.
        /// </summary>
        public System.IntPtr updateRect; /* IN: page space rect (i.e. clip the rendering to the intersection of this rect and
                                    the annotation's appearance's BBox). NULL means don't clip to anything. */
        public ASCancelProc cancelProc; /* IN: optional, this function will be called periodically to check
                                    whether drawing should be cancelled. */
        public System.IntPtr cancelProcClientData; /* IN: optional, this value will be passed back on each call to
                                                    cancelProc */
        public System.IntPtr clientOCContext; /* IN: optional */
    }
}
