/*
 * Wraps a single url pointer, so it marshals exactly as one IntPtr.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct CFURLRefRecPlacebo
    {
        public IntPtr url;
    }
}
