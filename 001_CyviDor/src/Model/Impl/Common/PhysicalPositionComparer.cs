/*
 * Puts elements into reading order from their ASFixedRect bounding boxes, looked up by element ID
 * in the dictionary given to the constructor. Compare gets both boxes from GetRectangles, which
 * turns them when either element is a rotated text run. IsOnSameLine then chooses between ordering
 * along a line and ordering between lines. RightToLeftPhysicalPositionComparer reuses these
 * helpers and changes only the order within a line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common
{
	public class PhysicalPositionComparer : IComparer
	{
		// -------------------------------------------------------------------------
		//    Data Members
		// -------------------------------------------------------------------------

		protected readonly IDictionary elementIDToASFixedRectBBox;

		// -------------------------------------------------------------------------
		//   Constructors
		// -------------------------------------------------------------------------
		public PhysicalPositionComparer (IDictionary elementIDToASFixedRectBBox) 
		{
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", ".ctor", "Begin");
			
			this.elementIDToASFixedRectBBox = elementIDToASFixedRectBBox;
			
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", ".ctor", "Finish");
		}

		// -------------------------------------------------------------------------
		//   IComparer
		// -------------------------------------------------------------------------
		
		public virtual int Compare (object x, object y) 
		{
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", "Compare", "Begin");
			
			if (x == y) return LogFinishAndReturn(0);

			// After a clockwise turn, right holds the old bottom and bottom the old left: within a
			// line the higher element leads, and between lines the one further right does. After
			// an anticlockwise turn, the lower element and the one further left lead.
			bool isVerticalACW, isVerticalCW; 
			Tuple<ASFixedRect, ASFixedRect> rects = GetRectangles((IModelElement)x, (IModelElement)y, out isVerticalACW, out isVerticalCW);

			ASFixedRect asRect_x = rects.Item1;
			ASFixedRect asRect_y = rects.Item2;

			// Larger y is higher on the page, so y.bottom - x.bottom is negative when x is higher:
			// 700 against 650 gives -50, and x comes first.
			int difference = 
				IsOnSameLine(asRect_x, asRect_y) ? // Elements on the same line.
					isVerticalCW ? // Text turned clockwise.
						asRect_y.right - asRect_x.right :
					asRect_x.left - asRect_y.left : // Left to right along the line.
				isVerticalACW ? // Text turned anticlockwise.
					asRect_x.bottom - asRect_y.bottom : 
				asRect_y.bottom - asRect_x.bottom; // Elements at different vertical positions.

			return LogFinishAndReturn(difference);
		}

		// -------------------------------------------------------------------------
		//   Protected Methods
		// -------------------------------------------------------------------------

		protected Tuple<ASFixedRect, ASFixedRect> GetRectangles(IModelElement x, IModelElement y, out bool isVerticalACW, out bool isVerticalCW)
		{
			// A missing ID gets null from the indexer, so the cast fails for it.
			ASFixedRect asRect_x = (ASFixedRect) elementIDToASFixedRectBBox[ x.GetID() ];
			ASFixedRect asRect_y = (ASFixedRect) elementIDToASFixedRectBBox[ y.GetID() ];

			isVerticalACW = false;
			isVerticalCW = false;

			ITextRun xTextRun = x as ITextRun;
			ITextRun yTextRun = y as ITextRun;

			if (
				(xTextRun != null && xTextRun.GetTextOrientation() != TextOrientation.Horizontal) ||
				(yTextRun != null && yTextRun.GetTextOrientation() != TextOrientation.Horizontal)
			)
			{
				// A rotated text run decides the rotation, so a horizontal x beside a rotated y
				// turns both rectangles; when both are rotated, x wins.
				TextOrientation rotation = (xTextRun != null && xTextRun.GetTextOrientation() != TextOrientation.Horizontal) ? xTextRun.GetTextOrientation() : yTextRun.GetTextOrientation();
				// Any other orientation value leaves both rectangles and both flags unchanged.
				if (rotation == TextOrientation.VerticalACW)
				{
					isVerticalACW = true;

					RotateRect(ref asRect_x, rotation);
					RotateRect(ref asRect_y, rotation);
				}
				else if (rotation == TextOrientation.VerticalCW)
				{
					isVerticalCW = true;

					RotateRect(ref asRect_x, rotation);
					RotateRect(ref asRect_y, rotation);
				}
			}
			return Tuple.Create(asRect_x, asRect_y);
		}

		protected bool IsOnSameLine(ASFixedRect asRect_x, ASFixedRect asRect_y)
		{
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", "IsOnSameLine", "Begin");
			
			// When one box's vertical span holds the other's, the two count as the same line,
			// whatever their heights.
			if ((asRect_x.top <= asRect_y.top && asRect_x.bottom >= asRect_y.bottom)
				 ||
				 (asRect_x.top >= asRect_y.top && asRect_x.bottom <= asRect_y.bottom))
			{
				return LogFinishAndReturn(true);
			}
			else
			{
				// Otherwise the overlap must exceed 40% of the shorter height. For x from 100 to
				// 110 and y from 95 to 105, the overlap is 5 of 10, a ratio of 0.5, so they share
				// a line. minHeight is a float, so the division is not truncated.
				float minHeight = Math.Min(asRect_x.top-asRect_x.bottom ,asRect_y.top - asRect_y.bottom);
				if ((asRect_x.top <= asRect_y.top && asRect_x.top >= asRect_y.bottom))
				{
					return LogFinishAndReturn((asRect_x.top-asRect_y.bottom)/minHeight > 0.4f);
				}
				if ((asRect_x.bottom <= asRect_y.top && asRect_x.bottom >= asRect_y.bottom))
				{
					return LogFinishAndReturn((asRect_y.top-asRect_x.bottom)/minHeight > 0.4f);
				}
				return LogFinishAndReturn(false);
			}
		}

		/// <summary>
		/// Swaps the horizontal and vertical extents, so after a turn IsOnSameLine tests overlap
		/// along the page's width.
		/// </summary>
		protected void RotateRect(ref ASFixedRect rect, TextOrientation orientation)
		{
			int leftToBottom;
			int rightToTop;

			switch (orientation)
			{
				case TextOrientation.VerticalACW :
					leftToBottom = rect.left;
					rightToTop = rect.right;

					rect.left   = rect.bottom;
					rect.right  = rect.top;
					rect.bottom = leftToBottom;
					rect.top    = rightToTop;
					break;

				case TextOrientation.VerticalCW :
					leftToBottom = rect.left;
					rightToTop = rect.right;

					rect.right  = rect.bottom;
					rect.left   = rect.top;
					rect.bottom = leftToBottom;
					rect.top    = rightToTop;
					break;
			}
		}

		/// <summary>
		/// Each overload logs Finish under a fixed method name, Compare for int and IsOnSameLine
		/// for bool, so that it pairs with the matching Begin.
		/// </summary>
		protected int LogFinishAndReturn(int result)
		{
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", "Compare", "Finish");
			return result;
		}

		protected bool LogFinishAndReturn(bool result)
		{
			ActionLogger.GetInstance.Log("CyviDor", "PhysicalPositionComparer", "IsOnSameLine", "Finish");
			return result;
		}
	}
}
