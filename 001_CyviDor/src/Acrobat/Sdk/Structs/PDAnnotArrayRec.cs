/*
 * Pairs an int annotCount with an annots pointer; on 64-bit, 4 padding bytes sit between them.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDAnnotArrayRec
    {
        public int annotCount;
        public System.IntPtr annots;
    }
}
