/*
 * Start page, end page and a page-spec integer for one page range.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDPageRange
    {
        public Int32 startPage;
        public Int32 endPage;
        public Int32 pageSpec;
    }
}
