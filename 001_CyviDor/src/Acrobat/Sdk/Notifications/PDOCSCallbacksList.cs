/*
 * Declares the signatures for optional-content context changes, before and after they happen. The
 * change kind is a single byte, objects is an untyped pointer, and only the after form carries an
 * error.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of following the following Acrobat Notifications(Callbacks):
	*   - PDOCContextDidChange
	*   - PDOCContextWillChange
	*/

    public delegate void PDOCContextDidChange(
     IntPtr ocContext,
     byte whatHappened,
     IntPtr objects,
     int error,
     IntPtr clientData);
    public delegate void PDOCContextWillChange(
IntPtr ocContext,
byte whatWillHappen,
IntPtr objects,
IntPtr clientData);
}
