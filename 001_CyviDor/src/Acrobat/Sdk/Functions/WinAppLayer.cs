/*
 * Exposes seven native entry points to managed callers through platform invoke, each managed name
 * mapped to an export that adds an _f suffix. The class keeps no state, so every call goes
 * straight to native code, and every pointer result comes back as an IntPtr that the caller has to
 * interpret.
 */
using CyviDor.Acrobat.Sdk.Structs;
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Functions
{
    public static class WinAppLayer
    {
        [DllImport("CommonLookGA.api", EntryPoint = "WinAppRegisterModelessDialog_f")]
        public static extern void WinAppRegisterModelessDialog(IntPtr dialog);

        [DllImport("CommonLookGA.api", EntryPoint = "WinAppUnRegisterModelessDialog_f")]
        public static extern void WinAppUnRegisterModelessDialog(IntPtr dialog);

        /// <summary>
        /// The bool is marshalled as a four-byte Win32 BOOL, and the int result is handed back
        /// without any translation.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "WinAppEnableIdleTimer_f")]
        public static extern int WinAppEnableIdleTimer([MarshalAs(UnmanagedType.Bool)] bool enable);

        [DllImport("CommonLookGA.api", EntryPoint = "WinAppGetModalParent_f")]
        public static extern IntPtr WinAppGetModalParent(IntPtr doc);

        [DllImport("CommonLookGA.api", EntryPoint = "WinAppGetPalette_f")]
        public static extern IntPtr WinAppGetPalette();

        [DllImport("CommonLookGA.api", EntryPoint = "WinAppGetPrinterHDC_f")]
        public static extern IntPtr WinAppGetPrinterHDC();

        [DllImport("CommonLookGA.api", EntryPoint = "WinAppLockViewer_f")]
        public static extern void WinAppLockViewer([MarshalAs(UnmanagedType.Bool)] bool lockViewer);
    }
}
