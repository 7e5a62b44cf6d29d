/*
 * Holds a PDF rectangle as four integer edges, with editable edges, a comma-separated text form
 * and an ordering used for sorting boxes.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class BoundingBox : IComparable
    {
        /// <summary>
        /// The only state; each edge property reads or writes one field of it. The parameterless
        /// constructor leaves all four edges at their default values.
        /// </summary>
        private ASFixedRect bbox;
        public BoundingBox()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "BoundingBox", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "BoundingBox", "Finish");
        }

        public BoundingBox(ASFixedRect bb)
        {
            ActionLogger.GetInstance.Log("Validation", "BoundaryBox", "BoundaryBox", "Begin");
            this.bbox = bb;
            ActionLogger.GetInstance.Log("Validation", "BoundaryBox", "BoundaryBox", "Finish");
        }

        public int Left
        {
            get { return bbox.left; }
            set { bbox.left = value; }
        }
        public int Bottom
        {
            get { return bbox.bottom; }
            set { bbox.bottom = value; }
        }
        public int Right
        {
            get { return bbox.right; }
            set { bbox.right = value; }
        }
        public int Top
        {
            get { return bbox.top; }
            set { bbox.top = value; }
        }

        public ASFixedRect ToASFixedRect()
        {
            // Returns the stored rectangle, including any edits made through the edge setters.
            return this.bbox;
        }

        public override string ToString()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "ToString", "Begin");
            // Edges are written in the order left, bottom, right, top. For example, a box with
            // those edges at 10, 20, 110 and 220 gives "10,20,110,220".
            string boundingBox = string.Format("{0},{1},{2},{3}",
                bbox.left, bbox.bottom, bbox.right, bbox.top);
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "ToString", "Finish");
            return boundingBox;
        }

        public int CompareTo(object obj)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "CompareTo", "Begin");
            // Anything that is not a BoundingBox, null included, compares as smaller and returns
            // -1.
            var result = -1;
            if (obj is BoundingBox)
            {
                var otherBB = obj as BoundingBox;
                // Orders by Top, then Left, then Bottom, then Right, each ascending. For example,
                // Top 500 against Top 700 gives -1, and equal tops fall through to comparing Left.
                result = Top.CompareTo(otherBB.Top);
                if (result == 0)
                {
                    result = Left.CompareTo(otherBB.Left);
                    if (result == 0)
                    {
                        result = Bottom.CompareTo(otherBB.Bottom);
                        if (result == 0)
                        {
                            result = Right.CompareTo(otherBB.Right);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "BoundingBox", "CompareTo", "Finish");
            return result;
        }

    }
}
