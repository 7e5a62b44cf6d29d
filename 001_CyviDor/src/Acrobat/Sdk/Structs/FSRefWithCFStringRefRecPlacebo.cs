/*
 * Holds two pointers in order, _ref then str, two pointer sizes wide.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct FSRefWithCFStringRefRecPlacebo
    {
        public IntPtr _ref;
        public IntPtr str;
    }
}
