/*
 * Declares the signatures for annotation notifications; the annotation is copied by value as
 * OPAQUE_64_BITS, and key and error arrive as raw integers.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
  *  Type for the following acrobat notifications (callbacks):
  *   - PDAnnotDidChange
  *   - PDAnnotWillChange
  *   - PDAnnotWasCreated
  */

    public delegate void PDAnnotDidChange(
        OPAQUE_64_BITS annot,
        UInt16 key,
        Int32 error,
        IntPtr clientData);
    public delegate void PDAnnotWasCreated(
    OPAQUE_64_BITS annot,
    IntPtr page,
    IntPtr clientData);
    public delegate void PDAnnotWillChange(
    OPAQUE_64_BITS annot,
    UInt16 key,
    IntPtr clientData);
}
