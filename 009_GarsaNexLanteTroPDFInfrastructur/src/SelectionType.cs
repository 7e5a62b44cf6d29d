using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the selection type.
    /// </summary>
    [Flags]
    public enum SelectionType {
        /// <summary>
        /// These are bit flags: Tags | Artifacts is 48. HasFlag(None) is true for any value.
        /// </summary>
        None = 0,
        Exact = 1,
        TextOnly = 1 << 1,
        ImagesOnly = 1 << 2,
        AnnotationOnly = 1 << 3,
        Tags = 1 << 4,
        Artifacts = 1 << 5,
        Tagged = 1 << 6,
        Untagged = 1 << 7,
    }
}
