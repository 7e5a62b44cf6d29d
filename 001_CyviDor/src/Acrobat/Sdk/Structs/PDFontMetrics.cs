/*
 * Font metrics as sixteen-bit values plus a flags word, a bounding rectangle and an embedded
 * six-byte PDFontStyles block; nested structs are laid out inline in field order, so reordering
 * changes every later offset.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDFontMetrics
    {
        public uint flags;
        public ASFixedRect fontBBox;
        public short missingWidth;
        public short stemV;
        public short stemH;
        public short capHeight;
        public short xHeight;
        public short ascent;
        public short descent;
        public short leading;
        public short maxWidth;
        public short avgWidth;
        public short italicAngle;
        public PDFontStyles style;
        public short baseLineAdj;
    }
}
