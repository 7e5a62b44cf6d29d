/*
 * Declares the delegate signatures through which native application-level notifications call into
 * managed handlers. None carries an UnmanagedFunctionPointer attribute, so the platform default
 * calling convention applies. A delegate passed to native code must stay referenced for as long as
 * native code may call it.
 */
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using RGiesecke.DllExport;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    public delegate void AVAppWillQuit(IntPtr clientData);
    public delegate void AVAppDidInitExtensions(IntPtr clientData);
    public delegate void AVAppDidInitialize(IntPtr clientData); 
    public delegate void AVAppFrontDocDidChange(IntPtr doc, IntPtr clientData);
    public delegate void AVAppOldPrefDidChange(Int16 preference, IntPtr clientData);
    /// <summary>
    /// Section and key arrive as ANSI char pointers that are copied into new managed strings before
    /// the handler runs; a null pointer yields null.
    /// </summary>
    public delegate void AVAppPrefDidChange(
     [In, MarshalAs(UnmanagedType.LPStr)] string section,
     [In, MarshalAs(UnmanagedType.LPStr)] string key,
     IntPtr clientData);
        public delegate void AVAppSystemLogonSessionSwitched(
    [In, MarshalAs(UnmanagedType.LPStr)] string switchState,
    IntPtr clientData);
    public delegate void AVAppToolDidChange(IntPtr activeDoc, ref AVToolRec prevTool, ref AVToolRec curTool, IntPtr clientData);
    public delegate void AVAppUsingPDDocForBatch(IntPtr context, IntPtr pdDoc, UInt16 docInUse, IntPtr clientData);
    public delegate void AVAppWillCloseAllInternalDocs(IntPtr clientData);
    public delegate void AVAppWillTerminateExtensions(IntPtr clientData);
}
