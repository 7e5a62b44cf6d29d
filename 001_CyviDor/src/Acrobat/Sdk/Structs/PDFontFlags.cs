
/*
 * Pairs an unused int slot with a uint font-flags word.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDFontFlags
    {
        public int notUsed;
        public uint flags;
    }
}
