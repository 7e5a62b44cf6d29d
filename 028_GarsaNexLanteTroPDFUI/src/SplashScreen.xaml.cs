/*
 * Code-behind for the splash window. Clicking its image minimizes the window, and Message shows
 * status text in label2. The text can be sent from any thread because it is passed to the label's
 * dispatcher.
 */
using LoggerLibrary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.UI
{
	public partial class SplashScreen : Window
	{
		public SplashScreen()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "SplashScreen", "Begin");
			InitializeComponent();
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "SplashScreen", "Finish");
		}

		private void Image_MouseDown(object sender, MouseButtonEventArgs e)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "Image_MouseDown", "Begin");
			// Minimizes the window rather than closing it, so the splash can still be restored or
			// closed later.
			base.WindowState = WindowState.Minimized;
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "Image_MouseDown", "Finish");
		}

		public void Message(string message)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "Message", "Begin");
			// Invoke is synchronous, so Message blocks until the UI thread has set the text. When
			// called on the UI thread, the update runs directly.
			label2.Dispatcher.Invoke((Action)delegate
			{
				label2.Content = message;
			});
			ActionLogger.GetInstance.Log("CommonLook Editor", "SplashScreen", "Message", "Finish");
		}

		/// <summary>
		/// The splash window as the loaders create it (new SplashScreen.Splash()).
		/// </summary>
		public class Splash : SplashScreen
		{
		}
	}
}
