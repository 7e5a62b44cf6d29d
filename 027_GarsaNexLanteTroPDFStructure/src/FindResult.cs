/*
 * Carries one find match: the elements it covers, its start index and length, and the matched
 * text.
 */
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class FindResult
    {
        public HashSet<FindAndReplaceElement> FoundElements { get; set; }

        public int StartIndex { get; set; }

        public int Length { get; set; }

        public string Value { get; set; }
    }
}
