/*
 * Declares delegate signatures for page-view notifications such as creation, destruction, drawing,
 * document changes and annotation operations. Each receives the page view as a raw handle and ends
 * with clientData.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    public delegate void AVPageViewAnnotDidPerformOp(
        IntPtr pageView,
        OPAQUE_64_BITS pdAnnot,
        Int16 annotOp,
        IntPtr clientData);
    public delegate void AVPageViewDidChange(
    IntPtr pageView,
    Int16 how,
    IntPtr clientData);
    /// <summary>
    /// rect is passed by reference, so changes the handler makes are visible to the native caller
    /// on return.
    /// </summary>
    public delegate void AVPageViewDidChangeEx(
        IntPtr  pageView,
        Int16  how,
        ref AVRect  rect,
        IntPtr clientData);
    public delegate void AVPageViewDidDraw(
IntPtr pageView,
IntPtr clientData);
    public delegate void AVPageViewDocDidChange(
IntPtr pageView,
IntPtr newDoc,
IntPtr oldDoc,
IntPtr clientData);
    public delegate void AVPageViewWasCreated(
IntPtr pageView,
IntPtr clientData);
    public delegate void AVPageViewWillDestroy(
IntPtr pageView,
IntPtr clientData);
    public delegate void AVPageViewWillDraw(
IntPtr pageView,
IntPtr clientData);
}
