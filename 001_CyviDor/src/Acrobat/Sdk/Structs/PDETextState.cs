/*
 * Text-state record: a wasSetFlags word followed by six integer settings such as spacing and size.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDETextState
    {
        public uint wasSetFlags;
        public int charSpacing;
        public int wordSpacing;
        public int renderMode;
        public int fontSize;
        public int hScale;
        public int textRise;
    }
}
