/*
 * Shows an informational WPF message box and can close it again by its window title through Win32
 * calls. ShowMessageBox is modal and blocks its caller. CloseMessageBox finds the box by the same
 * caption resource and posts WM_CLOSE to it, so code running elsewhere can dismiss it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    internal static class ControlMessage
    {
        /// <summary>
        /// Win32 message that asks a window to close.
        /// </summary>
        private const UInt32 WM_CLOSE = 0x0010;

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32.Dll")]
        static extern int PostMessage(IntPtr hWnd, UInt32 msg, int wParam, int lParam);

        internal static void CloseMessageBox()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ControlMessage", "CloseMessageBox", "Begin");
            IntPtr ptr = FindWindowByCaption(IntPtr.Zero, SataLiteResources.Messages.CommonLook_Global_Access);            
            // FindWindow returns zero when no window has that caption, so nothing is posted;
            // PostMessage queues the close without waiting for it.
            if(ptr != IntPtr.Zero)
                PostMessage(ptr, WM_CLOSE, 0, 0);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ControlMessage", "CloseMessageBox", "Finish");
        }

        internal static void ShowMessageBox()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ControlMessage", "ShowMessageBox", "Begin");
            MessageBox.Show(SataLiteResources.Messages.StopKeepTrying, SataLiteResources.Messages.CommonLook_Global_Access,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ControlMessage", "ShowMessageBox", "Finish");
        }
    }
}
