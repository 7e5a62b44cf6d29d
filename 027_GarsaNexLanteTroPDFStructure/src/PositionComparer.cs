/*
 * Orders page elements for reading. Two elements whose vertical extents overlap enough count as
 * one line and sort left to right. Otherwise they sort by bottom edge, larger Bottom first.
 * Compare delegates the line test to IsOnSameLine, and both methods log Begin and Finish to
 * ActionLogger on every path.
 */
using System;
using System.Collections.Generic;
using GarsaNex.LanteTro.PDF.Infrastructure;
using LoggerLibrary;


namespace GarsaNex.LanteTro.PDF.Structure {
    public class PositionComparer : IComparer<Object>
    {
        #region IComparer<Object> Members

        /// <summary>
        /// Compares two elements by position; the left/upper most one is smallest.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public int Compare(Object x, Object y)
        {
            ActionLogger.GetInstance.Log("Structure", "PositionComparer", "Compare", "Begin");
            // Reference-equal arguments, including two nulls, return 0 before the casts. Any other
            // argument that is not a BasicElement makes the cast throw.
            if (x == y)
            {
                ActionLogger.GetInstance.Log("Structure", "PositionComparer", "Compare", "Finish");
                return 0;
            }

            var elementLHS = (BasicElement)x;
            var elementRHS = (BasicElement)y;

            BoundingBox lhsBox = elementLHS.LocationInformation;
            BoundingBox rhsBox = elementRHS.LocationInformation;

            // On one line, the sign of the Left difference decides the order, so the element
            // further left sorts first.
            if (IsOnSameLine(lhsBox.Top, lhsBox.Bottom, rhsBox))
            {
                ActionLogger.GetInstance.Log("Structure", "PositionComparer", "Compare", "Finish");
                return lhsBox.Left - rhsBox.Left;
            }
            ActionLogger.GetInstance.Log("Structure", "PositionComparer", "Compare", "Finish");
            // On different lines, larger Bottom sorts first. For example, bottoms 700 and 500 give
            // 500 - 700 = -200, so the element at 700 precedes.
            return rhsBox.Bottom - lhsBox.Bottom;
        }

        /// <summary>
        /// Determines whether [is on same line] [the specified top].
        /// </summary>
        /// <param name="top">The top.</param>
        /// <param name="bottom">The bottom.</param>
        /// <param name="asRect_y">As rect_y.</param>
        /// <returns>
        /// 	<c>true</c> if [is on same line] [the specified top]; otherwise, <c>false</c>.
        /// </returns>
        protected static bool IsOnSameLine(int top, int bottom, BoundingBox asRect_y)
        {
            ActionLogger.GetInstance.Log("Structure", "PositionComparer", "IsOnSameLine", "Begin");
            // If either vertical span contains the other, the elements are on the same line
            // whatever their heights.
            if ((top <= asRect_y.Top && bottom >= asRect_y.Bottom) || (top >= asRect_y.Top && bottom <= asRect_y.Bottom))
            {
                ActionLogger.GetInstance.Log("Structure", "PositionComparer", "IsOnSameLine", "Finish");
                return true;
            }

            // The smaller of the two heights is the divisor, so overlap is measured against the
            // shorter element.
            float minHeight = top - bottom < asRect_y.Top - asRect_y.Bottom
                                     ? top - bottom
                                     : asRect_y.Top - asRect_y.Bottom;

            if (top <= asRect_y.Top && top >= asRect_y.Bottom)
            {
                // For example, lhs 100..80 and rhs 110..90: top 100 lies within 90..110, minHeight
                // is 20, and (100 - 90) / 20 = 0.5 exceeds 0.4, so the result is true.
                var overlap = (top - asRect_y.Bottom) / minHeight;
                ActionLogger.GetInstance.Log("Structure", "PositionComparer", "IsOnSameLine", "Finish");
                return overlap > 0.4;
            }

            // This mirrors the case above: the lhs bottom lies within rhs, and overlap is measured
            // from rhs.Top down to it.
            if (bottom <= asRect_y.Top && bottom >= asRect_y.Bottom)
            {
                var overlap = (asRect_y.Top - bottom) / minHeight;
                ActionLogger.GetInstance.Log("Structure", "PositionComparer", "IsOnSameLine", "Finish");
                return overlap > 0.4;
            }

            // Neither edge lies within the other span, so the extents do not overlap.
            ActionLogger.GetInstance.Log("Structure", "PositionComparer", "IsOnSameLine", "Finish");
            return false;
        }

        #endregion
    }
}
