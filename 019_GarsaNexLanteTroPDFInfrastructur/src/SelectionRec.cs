using System;
using System.Runtime.InteropServices;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The selection that ModelElementSelectionHandler hands to the plug-in's HighlightSelection:
    /// one PageSelectionRec per page, in an ASmalloc'ed array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SelectionRec
    {
        public int pageSelectionRecsCount;
        public IntPtr pageSelectionRecs;
    }

    /// <summary>
    /// The highlighted rectangles (ASFixedRect array) of one page.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PageSelectionRec
    {
        public int pageNum;
        public int asFixedRectsCount;
        public IntPtr asFixedRects;
    }
}
