/*
 * Holds an integer rectangle whose top lies above its bottom, as the containment, height and
 * midpoint math assume. It supplies value equality, text formatting, conversion to ASRect and
 * derived points. Several getters wrap a single computation in Begin and Finish entries written
 * through the shared ActionLogger instance. The MidPointX and MidPointY properties return the same
 * values as GetMidPointX and GetMidPointY, but without logging.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    [Serializable()]
    public struct ASFixedRect
    {
        private const string LOG_MODULE_NAME = "CommonLookAI.PDFLayer";

        public int left;
        public int top;
        public int right;
        public int bottom;

        public int MidPointX
        {
            // Adds half the width to left instead of summing both sides; integer division
            // truncates, so left 0 and right 5 give 2.
            get { return left + (right - left) / 2; }
        }

        public int MidPointY
        {
            get { return bottom + (top - bottom) / 2; }
        }
        /// <summary>
        /// Equal only to another boxed ASFixedRect whose four sides all match; any other type, or
        /// null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ASFixedRect)
            {
                var other = (ASFixedRect) obj;
                return other.left == left && other.right == right && other.top == top && other.bottom == bottom;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Folds in all four sides so that rectangles Equals treats as equal hash alike; the
            // default unchecked arithmetic lets the products wrap.
            var hashCode = -971476797;
            hashCode = hashCode * -1521134295 + left.GetHashCode();
            hashCode = hashCode * -1521134295 + top.GetHashCode();
            hashCode = hashCode * -1521134295 + right.GetHashCode();
            hashCode = hashCode * -1521134295 + bottom.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            // Writes left, bottom, right, top, such as 0,0,100,50, which is not the field
            // declaration order.
            return $"{left},{bottom},{right},{top}";
        }

        public bool ContainBBox(ASFixedRect bBox)
        {
            // Inclusive on every side, so a rectangle contains itself; top is taken as the larger
            // y.
            return left <= bBox.left && right >= bBox.right && top >= bBox.top && bottom <= bBox.bottom;
        }

        public int GetMidPointX()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetMidPointX", "Begin");
            var retVal = left + (right - left) / 2;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetMidPointX", "Finish");
            return retVal;
        }

        public ASRect ToASRect()
        {
            // Copies the four sides field by field into a new ASRect.
            var asRect = new ASRect {left = left, right = right, top = top, bottom = bottom};
            return asRect;
        }

        public bool IsZeroRect()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "IsZeroRect", "Begin");
            // True only when all four sides are zero, not for every zero-area rectangle; 5,5,5,5
            // gives false.
            var retVal = left == 0 && right == 0 && top == 0 && bottom == 0;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "IsZeroRect", "Finish");
            return retVal;
        }
        public int GetHeight()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetRectHeight", "Begin");
            // Negative when bottom lies above top.
            var retVal = top - bottom;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetRectHeight", "Finish");
            return retVal;
        }
        public int GetWidth()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetRectWidth", "Begin");
            // Negative when left exceeds right.
            var retVal = right - left;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetRectWidth", "Finish");
            return retVal;
        }
        public int GetMidPointY()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetMidPointY", "Begin");
            var retVal = bottom + (top - bottom) / 2;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetMidPointY", "Finish");
            return retVal;
        }
        public int GetUpperThirdPointY()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetUpperThirdPointY", "Begin");
            // Moves down a third of the height from top, truncated: top 90 and bottom 0 give 60,
            // while GetLowerThirdPointY gives 30 for the same rectangle.
            var retVal = top - (top - bottom) / 3;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetUpperThirdPointY", "Finish");
            return retVal;
        }
        public int GetLowerThirdPointY()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetLowerThirdPointY", "Begin");
            var retVal = bottom + (top - bottom) / 3;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "ExtensionClass", "GetLowerThirdPointY", "Finish");
            return retVal;
        }

        public int GetRightThirdPointX()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "PageContentElement", nameof(GetUpperThirdPointY), "Begin");
            // Steps a third of the width in from right: left 0 and right 90 give 60, while
            // GetLeftThirdPointX gives 30.
            var retVal = right - (right - left) / 3;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "PageContentElement", nameof(GetUpperThirdPointY), "Finish");
            return retVal;
        }
        public int GetLeftThirdPointX()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "PageContentElement", nameof(GetUpperThirdPointY), "Begin");
            var retVal = left + (right - left) / 3;
            LoggerLibrary.ActionLogger.GetInstance.Log(LOG_MODULE_NAME, "PageContentElement", nameof(GetUpperThirdPointY), "Finish");
            return retVal;
        }
    }
}
