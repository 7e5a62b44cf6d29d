/*
 * Keeps an off-screen GDI+ bitmap, sized to a rectangle or to a panel's client area, with a
 * Graphics that draws onto it, and exposes native handles to it. Both constructors go through
 * CreateFromRectangle, and a null panel or an empty rectangle leaves size, bitmap and graphics
 * unset. A caller takes a device context from HDC and hands it back through ReleaseDC. ImageSource
 * turns the pixels into a WPF BitmapSource through a short-lived HBITMAP.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using LoggerLibrary;

namespace Validation
{
	public class CLDCObject
	{
		public CLDCObject(Rectangle rect)
		{
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CLDCObject","Begin"); 
			CreateFromRectangle(rect);
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CLDCObject","Finish");
		}

		public CLDCObject(Panel pnl)
		{
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CLDCObject","Begin");
			if (pnl != null)
				CreateFromRectangle(pnl.ClientRectangle);
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CLDCObject","Finish");
		}

		private void CreateFromRectangle(Rectangle rect)
		{
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CreateFromRectangle","Begin");
			// With an empty rectangle, BitmapImage and ImageGraphics stay null, so HDC, Hbitmap
			// and ImageSource then throw NullReferenceException.
			if (rect != Rectangle.Empty)
			{
				Width = rect.Width;
				Height = rect.Height;
				
				BitmapImage = new Bitmap(rect.Width, rect.Height);
				ImageGraphics = Graphics.FromImage(BitmapImage);
			}
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "CreateFromRectangle","Finish");
		}

		public static CLDCObject CurrentCLDCObject{get; private set;}
		public int Width{ get; set; }

		public int Height{ get; set;}

		public Bitmap BitmapImage{ get; set; }
		public Graphics ImageGraphics{ get; set; }

		public IntPtr HDC
		{ 
			get
			{ 
				try
				{
					return ImageGraphics.GetHdc();
				}
				catch(System.InvalidOperationException)
				{
					// If GetHdc throws InvalidOperationException, the context this Graphics holds
					// is released and a fresh one is requested; a second failure propagates to the
					// caller.
					ImageGraphics.ReleaseHdc();
					return ImageGraphics.GetHdc();
				}
			}
		}

		public void ReleaseDC(IntPtr hDC)
		{
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "ReleaseDC","Begin");
			ImageGraphics.ReleaseHdc(hDC);
			ActionLogger.GetInstance.Log("Validation","CLDCObject", "ReleaseDC","Finish");
		}

		/// <summary>
		/// Each read makes a new GDI bitmap handle, which the reader must free with DeleteObject,
		/// as ImageSource does.
		/// </summary>
		public IntPtr Hbitmap { get { return BitmapImage.GetHbitmap(); } }
		
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		public System.Windows.Media.Imaging.BitmapSource ImageSource
		{
			get
			{
				IntPtr hBitmap = Hbitmap;
				try
				{
					return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				}
				finally
				{
					DeleteObject(hBitmap);
				}
			}
		}
	}
}
