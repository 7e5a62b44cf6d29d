/*
 * Six single-byte style classification fields, embedded inline in PDFontMetrics.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDFontStyles
    {
        public byte sFamilyClassID;
        public byte sFamilySubclassID;
        public byte bFamilyType;
        public byte bSerifStyle;
        public byte bWeight;
        public byte bProportion;
    }
}
