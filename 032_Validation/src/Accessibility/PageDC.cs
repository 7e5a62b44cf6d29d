/*
 * Pairs a CLDCObject with an int page number in two public fields.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PageDC
    {
        public CLDCObject _dc;
        public int pageNo;
    }
}
