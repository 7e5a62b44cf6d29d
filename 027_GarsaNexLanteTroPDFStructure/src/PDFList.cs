/*
 * Holds the geometry of a detected list and the horizontal span used to align list labels. PDFList
 * gathers label and body elements along with a Parent link and bounds, and equality between lists
 * rests on Left alone. Anchor is a plain left/right pair with a midpoint.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Structure
{
    internal class PDFList
    {
        public PDFList()
        {
            Lbl = new List<BasicElement>();
            Body = new List<BasicElement>();
            Anchor = new Anchor();
        }
        internal List<BasicElement> Lbl { get; set; }
        internal List<BasicElement> Body { get; set; }
        internal PDFList Parent { get; set; }
        internal Anchor Anchor { get; set; }
        internal int Left { get; set; }
        internal int Top { get; set; }
        internal int Bottom { get; set; }
        internal int Right { get; set; }
        /// <summary>
        /// Two lists are equal when their Left values match, whatever their elements or other
        /// bounds; Begin and Finish are logged around the check.
        /// </summary>
        public override bool Equals(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "PDFList", nameof(Equals), "Begin");
            var result = false;
            if (obj is PDFList pdfList)
            {
                result = pdfList.Left == Left;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "PDFList", nameof(Equals), "Finish");
            return result;
        }
        /// <summary>
        /// Hash comes from Left, so two equal lists hash alike and hash-based lookups agree with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "PDFList", nameof(GetHashCode), "Begin");
            var result = Left.GetHashCode();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "PDFList", nameof(GetHashCode), "Finish");
            return result;
        }
    }

    internal class Anchor
    {
        public int Left { get; set; }

        public int Right { get; set; }

        /// <summary>
        /// Integer division truncates, so Left 3 and Right 6 give 4.
        /// </summary>
        public int Midpoint => (Left + Right) / 2;

        public Anchor(int left = 0, int right = 0)
        {
            Left = left;
            Right = right;
        }
    }
}
