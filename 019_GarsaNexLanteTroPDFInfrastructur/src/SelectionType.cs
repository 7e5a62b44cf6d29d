using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// This enum describes selection types
    /// </summary>
    [Flags]
    public enum SelectionType
    {
        /// <summary>
        /// Flags: values are powers of two, so combine with |; e.g. TextOnly|Tagged is 66. None (0)
        /// is the empty set.
        /// </summary>
        None = 0,
        Exact = 1,
        TextOnly = 2,
        ImagesOnly = 4,
        AnnotationOnly = 8,
        Tags = 16,
        Artifacts = 32,
        Tagged = 64,
        Untagged = 128
    }
}
