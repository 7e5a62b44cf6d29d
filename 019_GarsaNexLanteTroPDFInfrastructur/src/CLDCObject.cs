/*
 * Builds an offscreen GDI+ drawing surface sized from a rectangle or a panel's client area,
 * pairing a Bitmap with a Graphics drawn onto it. Native device-context and bitmap handles and a
 * WPF BitmapSource copy are exposed for interop. A static property points at the most recently
 * created surface, and the finalizer clears it.
 */
using LoggerLibrary;
using System;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using WinFormsCORE = System.Windows.Forms;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class CLDCObject
    {
        public CLDCObject(System.Drawing.Rectangle rect)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CLDCObject", "Begin");
            CreateFromRectangle(rect);
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CLDCObject", "Finish");
        }

        public CLDCObject(WinFormsCORE.Panel pnl)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CLDCObject", "Begin");
            // A null panel leaves BitmapImage and ImageGraphics null.
            if (pnl != null)
            {
                CreateFromRectangle(pnl.ClientRectangle);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CLDCObject", "Finish");
        }

        private void CreateFromRectangle(System.Drawing.Rectangle rect)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CreateFromRectangle", "Begin");
            // Only the all-zero rectangle is skipped; a 200 by 100 rectangle yields a 200 by 100
            // pixel bitmap whatever its location.
            if (rect != System.Drawing.Rectangle.Empty)
            {
                BitmapImage = new System.Drawing.Bitmap(rect.Width, rect.Height);
                ImageGraphics = System.Drawing.Graphics.FromImage(BitmapImage);
                // The latest surface created replaces any earlier one as current.
                CurrentCLDCObject = this;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "CLDCObject", "CreateFromRectangle", "Finish");
        }

        ~CLDCObject()
        {
            ImageGraphics = null;
            BitmapImage = null;
            // This clears the shared reference only when this surface is still the current one.
            if (CurrentCLDCObject == this)
            {
                CurrentCLDCObject = null;
            }
        }

        public System.Drawing.Bitmap BitmapImage { get; set; }

        public System.Drawing.Graphics ImageGraphics { get; set; }

        public IntPtr HDC
        {
            get
            {
                // Each read calls GetHdc, and the Graphics cannot be drawn on until that handle is
                // passed back to ReleaseHdc.
                return ImageGraphics.GetHdc();
            }
        }

        public IntPtr Hbitmap
        {
            get
            {
                // Each read creates a new GDI bitmap handle that the caller must free with
                // DeleteObject.
                return BitmapImage.GetHbitmap();
            }
        }

        public BitmapSource ImageSource
        {
            get
            {
                IntPtr hBitmap = Hbitmap;
                try
                {
                    // Int32Rect.Empty copies the whole bitmap into WPF-managed pixels, so the
                    // native handle is no longer needed afterwards.
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    // Runs even if conversion throws, so the handle from Hbitmap is always freed.
                    DeleteObject(hBitmap);
                }
            }
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static CLDCObject CurrentCLDCObject { get; private set; }
    }
}
