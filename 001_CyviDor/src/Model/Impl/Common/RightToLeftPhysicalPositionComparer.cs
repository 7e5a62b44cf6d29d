/*
 * Orders elements like PhysicalPositionComparer but reverses the direction within a line. It
 * reuses the base's GetRectangles, IsOnSameLine and LogFinishAndReturn, and between lines its
 * result matches the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common
{
	public class RightToLeftPhysicalPositionComparer : PhysicalPositionComparer
	{
		// -------------------------------------------------------------------------
		//   Constructors
		// -------------------------------------------------------------------------

		public RightToLeftPhysicalPositionComparer (IDictionary elementIDToASFixedRectBBox) 
			: base(elementIDToASFixedRectBBox)
		{
			ActionLogger.GetInstance.Log("CyviDor", "RightToLeftPhysicalPositionComparer", ".ctor", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "RightToLeftPhysicalPositionComparer", ".ctor", "Finish");
		}

		// -------------------------------------------------------------------------
		//   IComparer
		// -------------------------------------------------------------------------
		
		public override int Compare (object x, object y) 
		{
			ActionLogger.GetInstance.Log("CyviDor", "RightToLeftPhysicalPositionComparer", "Compare", "Begin");
			
			if (x == y) return LogFinishAndReturn(0);

			bool isVerticalACW, isVerticalCW; 
			Tuple<ASFixedRect, ASFixedRect> rects = GetRectangles((IModelElement)x, (IModelElement)y, out isVerticalACW, out isVerticalCW);

			ASFixedRect asRect_x = rects.Item1;
			ASFixedRect asRect_y = rects.Item2;

			// Horizontal: x.right 300 against y.right 200 gives -100, so the element further right
			// comes first. After a clockwise turn, left holds the old top, so the lower element
			// leads. Anticlockwise runs fall through to the right-edge branch, where right holds
			// the old top, so the higher element leads.
			int difference = 
				IsOnSameLine(asRect_x, asRect_y) ? // Elements on the same line.
					isVerticalCW ? // Text turned clockwise.
						asRect_x.left - asRect_y.left :
					asRect_y.right - asRect_x.right : // Right to left along the line.
				isVerticalACW ? // Text turned anticlockwise.
					asRect_x.bottom - asRect_y.bottom : 
				asRect_y.bottom - asRect_x.bottom; // Elements at different vertical positions.

			// The Finish entry comes from the base helper and is logged under the base class name.
			return LogFinishAndReturn(difference);
		}
	}
}
