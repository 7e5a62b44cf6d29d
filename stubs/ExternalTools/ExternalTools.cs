// Plain stand-in for the ExternalTools PDF tools (space inserter, font embedder, document
// flattener) that the editor loader calls on the active document. They are not rebuilt here:
// each one only reports on stderr what it would do and leaves the document as it is.
using System;
using System.Text;

namespace ExternalTools
{
    public class SpaceInserter
    {
        public StringBuilder _errors = new StringBuilder();
        private readonly bool _saveFile;

        public SpaceInserter(bool saveFile)
        {
            _saveFile = saveFile;
        }

        public void InsertSpacesAtEndOfLines(IntPtr pdDoc)
        {
            Console.Error.WriteLine("SpaceInserter stand-in: would insert spaces at the ends of lines of document 0x{0:x} (save: {1})", pdDoc.ToInt64(), _saveFile);
        }
    }

    public class FontEmbedder
    {
        public StringBuilder _errors = new StringBuilder();

        public void EmbedFonts(IntPtr pdDoc)
        {
            Console.Error.WriteLine("FontEmbedder stand-in: would embed the fonts of document 0x{0:x}", pdDoc.ToInt64());
        }
    }

    public class DocumentFlattener
    {
        public bool FlattenDocument(IntPtr pdDoc, bool flattenNonNavigationLinks, bool flattenStructureElementsWithLinks, ref string errorMessages)
        {
            Console.Error.WriteLine("DocumentFlattener stand-in: would flatten document 0x{0:x} (non-navigation links: {1}, structure elements with links: {2})",
                pdDoc.ToInt64(), flattenNonNavigationLinks, flattenStructureElementsWithLinks);
            return true;
        }
    }
}
