/*
 * Ink for one colorant: process-color switch, action byte, RGB bytes, screen frequency and angle,
 * ink type, trap order, CMYK floats, density and alias.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDPageInkRec
    {
        public uint size;
        public ushort colorantName;
        public ushort isProcessColor;
        public byte whatToDo;
        public byte r;
        public byte g;
        public byte b;
        public float frequency;
        public float angle;
        public byte inkType;
        public int trapSequence;
        public float cyan;
        public float magenta;
        public float yellow;
        public float black;
        public float density;
        public ushort alias;
    }
}
