/*
 * Word-finder options: thirteen ushort switches, two table pointers each followed by its size, and
 * two further switches, all laid out in declaration order.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDWordFinderConfigRec
    {
        public uint recSize;
        public ushort disableTaggedPDF;
        public ushort noXYSort;
        public ushort preserveSpaces;
        public ushort noLigatureExp;
        public ushort noEncodingGuess;
        public ushort unknownToStdEnc;
        public ushort ignoreCharGaps;
        public ushort ignoreLineGaps;
        public ushort noAnnots;
        public ushort noHyphenDetection;
        public ushort trustNBSpace;
        public ushort noExtCharOffset;
        public ushort noStyleInfo;
        /// <summary>
        /// The pointer itself carries no length; the uint that follows is the only size the record
        /// holds for this table.
        /// </summary>
        public IntPtr decomposeTbl;
        public uint decomposeTblSize;
        public IntPtr charTypeTbl;
        public uint charTypeTblSize;
        public ushort preserveRedundantChars;
        public ushort disableCharReordering;
    }
}
