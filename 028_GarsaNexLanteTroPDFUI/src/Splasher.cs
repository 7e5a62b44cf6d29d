using LoggerLibrary;
using System.Windows;

namespace GarsaNex.LanteTro.PDF.UI
{
	/// <summary>
	/// Holds a single app-wide splash window. Every method does nothing while Splash is unset.
	/// </summary>
	public static class Splasher
	{
		private static Window mSplash;

		public static Window Splash
		{
			get
			{
				return mSplash;
			}
			set
			{
				mSplash = value;
			}
		}

		public static void ShowSplash()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "ShowSplash", "Begin");
			if (mSplash != null)
			{
				mSplash.Show();
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "ShowSplash", "Finish");
		}

		public static void CloseSplash()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "CloseSplash", "Begin");
			if (mSplash != null)
			{
				// Only a window still shown, active, or hidden with a live handle is closed. The reference
				// is cleared either way, so ShowSplash does nothing until Splash is set again.
				if (mSplash.IsVisible || mSplash.IsActive || PresentationSource.FromVisual(mSplash) != null)
				{
					mSplash.Close();
				}
				mSplash = null;
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "CloseSplash", "Finish");
		}

		public static void HideSplash()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "HideSplash", "Begin");
			if (mSplash != null)
			{
				mSplash.Hide();
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "Splasher", "HideSplash", "Finish");
		}
	}
}
