/*
 * Bit flags that describe what a selection covers. Each value after None is a distinct power of
 * two, so values can be combined with bitwise OR.
 */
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
        /// None is zero, so HasFlag(None) returns true for any value; compare against zero instead.
        /// </summary>
        None = 0,
        Exact = 1,
        TextOnly = 2,
        ImagesOnly = 4,
        AnnotationOnly = 8,
        Tags = 16,
        Artifacts = 32,
        Tagged = 64,
        Untagged = 128,
        BookMarksSelection = 256,
        CHECK = 512,
        Elements = 1024,
        Figure = 2048,
        Text = 4096,
        Paragraph = 8192,
        Content = 16384,
        List = 32768,
        Lines = 65536,
        Image = 131072,
        ImageMap = 262144,
        MARKED_CONTENT = 524288,
        RawContent_Text = 1048576,
        Include_Last_Character = 2097152,
        Last_Character_On_Line = 4194304,
        Characters = 8388608,
        Include_Last_Artifact = 16777216,
        Last_Artifact = 33554432,
        Sibling = 67108864,
        Parent = 134217728,
        SingleSibling = 268435456,
        ada = 536870912,
        /// <summary>
        /// Equals 2^30, the highest bit below the int sign bit; for example, TextOnly | ImagesOnly
        /// equals 6.
        /// </summary>
        cav = 1073741824
    }
}
