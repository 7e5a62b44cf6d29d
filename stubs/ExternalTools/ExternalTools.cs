// Plain stand-in for the ExternalTools PDF tools (space inserter, font embedder, document
// flattener) that the editor loader calls on the active document. They are not rebuilt here:
// each one leaves the document as it is and says so through the error text its caller shows.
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
            _errors.AppendFormat("The space inserter is not part of this build: no spaces were inserted in document 0x{0:x} (save: {1}).", pdDoc.ToInt64(), _saveFile);
        }
    }

    public class FontEmbedder
    {
        public StringBuilder _errors = new StringBuilder();

        public void EmbedFonts(IntPtr pdDoc)
        {
            _errors.AppendFormat("The font embedder is not part of this build: no fonts were embedded in document 0x{0:x}.", pdDoc.ToInt64());
        }
    }

    public class DocumentFlattener
    {
        public bool FlattenDocument(IntPtr pdDoc, bool flattenNonNavigationLinks, bool flattenStructureElementsWithLinks, ref string errorMessages)
        {
            errorMessages = string.Format("The document flattener is not part of this build: document 0x{0:x} was not flattened (non-navigation links: {1}, structure elements with links: {2}).",
                pdDoc.ToInt64(), flattenNonNavigationLinks, flattenStructureElementsWithLinks);
            return false;
        }
    }
}
