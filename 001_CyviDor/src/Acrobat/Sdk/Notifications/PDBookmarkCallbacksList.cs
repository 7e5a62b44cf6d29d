/*
 * Declares the signatures for bookmark notifications: change, open-state change, repositioning,
 * unlinking, creation and destruction. Each bookmark arrives by value as an OPAQUE_64_BITS copy
 * rather than as a pointer to native storage.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type for following acrobat notifications:
	*   - PDBookmarkDidChange
	*   - PDBookmarkDidChangeOpenState
	*   - PDBookmarkDidChangePosition
	*   - PDBookmarkDidDestroy
	*   - PDBookmarkDidUnlink
	*   - PDBookmarkWasCreated
	*   - PDBookmarkWillChange
	*   - PDBookmarkWillChangeOpenState
	*   - PDBookmarkWillDestroy
	*/

    public delegate void PDBookmarkDidChange(
        OPAQUE_64_BITS bookmark,
        UInt16 key,
        Int32 err,
        IntPtr clientData);
    /// <summary>
    /// open is declared as UInt16, not bool, so exactly 16 bits are read and the value passes
    /// through without conversion.
    /// </summary>
    public delegate void PDBookmarkDidChangeOpenState(
        OPAQUE_64_BITS bookmark,
        UInt16 open,
        IntPtr clientData);
    public delegate void PDBookmarkDidChangePosition(
        OPAQUE_64_BITS bookmark,
        IntPtr clientData);
    /// <summary>
    /// Unlike PDBookmarkWillDestroy, this signature carries an Int32 err alongside the bookmark.
    /// </summary>
    public delegate void PDBookmarkDidDestroy(
        OPAQUE_64_BITS bookmark,
        Int32 err,
        IntPtr clientData);
    public delegate void PDBookmarkDidUnlink(
        OPAQUE_64_BITS bookmark,
        IntPtr clientData);
    public delegate void PDBookmarkWasCreated(
        OPAQUE_64_BITS bookmark,
        IntPtr clientData);
    public delegate void PDBookmarkWillChange(
        OPAQUE_64_BITS bookmark,
        UInt16 key,
        IntPtr clientData);
    public delegate void PDBookmarkWillChangeOpenState(
        OPAQUE_64_BITS bookmark,
        UInt16 open,
        IntPtr clientData);
    public delegate void PDBookmarkWillDestroy(
        OPAQUE_64_BITS bookmark,
        IntPtr clientData);
}
