/*
 * Wraps an off-screen GDI+ bitmap sized to a rectangle or a panel's client area, together with a
 * Graphics that draws on it, and exposes native handles and a WPF BitmapSource copy of the image.
 * A non-empty size also records the instance in the static CurrentCLDCObject. The finalizer clears
 * that static only while it still refers to this instance.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
	public class CLDCObject
	{
		public CLDCObject(Rectangle rect)
		{
			CreateFromRectangle(rect);
		}
		public CLDCObject(Panel pnl)
		{
			if (pnl != null)
			{
				CreateFromRectangle(pnl.ClientRectangle);
			}
		}
		private void CreateFromRectangle(Rectangle rect)
		{
			// For an empty rectangle or a null panel, BitmapImage and ImageGraphics stay null and
			// CurrentCLDCObject is left unchanged.
			if (rect != Rectangle.Empty)
			{
				BitmapImage = new Bitmap(rect.Width, rect.Height);
				ImageGraphics = Graphics.FromImage(BitmapImage);
				CurrentCLDCObject = this;

			}
		}
		~CLDCObject()
		{
			
			ImageGraphics = null;
			BitmapImage = null;
			if (CurrentCLDCObject == this)
			{
				CurrentCLDCObject = null;
			}
		}
		public static CLDCObject CurrentCLDCObject
		{
			get;
			private set;
		}
		public Bitmap BitmapImage { get; set; }
		public Graphics ImageGraphics { get; set; }

		public IntPtr HDC
		{
			get
			{
				return ImageGraphics.GetHdc();
			}
		}
		public IntPtr Hbitmap
		{
			get
			{
				return BitmapImage.GetHbitmap();
			}
		}
		public System.Windows.Media.Imaging.BitmapSource ImageSource
		{
			get
			{
				// GetHbitmap creates a new GDI bitmap on each read, so the handle is deleted in
				// finally once WPF has copied the pixels.
				IntPtr hBitmap = this.Hbitmap;
				try
				{
					return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
																						System.Windows.Int32Rect.Empty,
																						System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				}
				finally
				{
					DeleteObject(hBitmap);
				}
			}
		}

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

	}
}
